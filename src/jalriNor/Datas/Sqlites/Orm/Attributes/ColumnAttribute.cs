using System;

namespace jalriNor.Datas.Sqlites.Orm.Attributes
{
	/// <summary>
	/// Marks a public field or property as a table column. IsPrimaryKey: the row's key. Upgrade: a
	/// data upgrade takes the new seed's value (other columns keep the player's). Ignore: not stored.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class ColumnAttribute : Attribute
	{
		public bool IsPrimaryKey;
		public bool Upgrade;
		public bool Ignore;
	}
}

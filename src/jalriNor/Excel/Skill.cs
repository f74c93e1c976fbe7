/*
 * One skill row keyed by id, with name, integer type, description, level, an integer price with
 * its price type as text, and an integer time. Equality and DataId use only id.
 */
using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Excel
{
	[Serializable]
	public class Skill : IDataItem<string>
	{
		[Column(IsPrimaryKey = true)]
		public string id;
		[Column(Upgrade = true)]
		public string name;
		[Column(Upgrade = true)]
		public int type;
		[Column(Upgrade = true)]
		public string description;
		[Column(Upgrade = true)]
		public int lv;
		/// <summary>
		/// The amount is an int, and price_type names what it is paid in.
		/// </summary>
		[Column(Upgrade = true)]
		public int price;
		[Column(Upgrade = true)]
		public string price_type;
		[Column(Upgrade = true)]
		public int time;

		public override bool Equals(object obj)
		{
			// Throws for a non-Skill argument. A null argument or a null id fails on the
			// comparison.
			Skill a = (Skill) obj; 
			return id.Equals(a.id);
		}
		
		/// <summary>
		/// Ignored as a column because it mirrors id.
		/// </summary>
		[Column(Ignore = true)]
		public virtual string DataId
		{
			get { return id; }
			set { id = value; }
		}
	}
}

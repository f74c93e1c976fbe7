/*
 * One gold row keyed by id, holding a dollar price as text, a count, an icon and an ad-free flag.
 * Equals and DataId both work only through id.
 */
using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Excel
{
	[Serializable]
	public class Golds : IDataItem<string>
	{
		[Column(IsPrimaryKey = true)]
		public string id;
		[Column(Upgrade = true)]
		public string price_dollars;
		[Column(Upgrade = true)]
		public int count;
		[Column(Upgrade = true)]
		public string icon;
		[Column(Upgrade = true)]
		public bool adfree;

		public override bool Equals(object obj)
		{
			// The hard cast throws for an argument of another type, and a null argument fails when
			// its id is read.
			Golds a = (Golds) obj; 
			// Only id is compared, so two rows with the same id but different counts are equal.
			return id.Equals(a.id);
		}
		
		/// <summary>
		/// Marked Ignore because it only mirrors id, which is already the key column.
		/// </summary>
		[Column(Ignore = true)]
		public virtual string DataId
		{
			get { return id; }
			set { id = value; }
		}
	}
}

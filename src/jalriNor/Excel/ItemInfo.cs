/*
 * One item row keyed by ID, holding name, icon, stock count with its limit, tips, an unlock
 * condition and a price with its count. Equals and DataId both work only through the ID field, not
 * the name.
 */
using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Excel
{
	[Serializable]
	public class ItemInfo : IDataItem<string>
	{
		[Column(IsPrimaryKey = true)]
		public string ID;
		[Column(Upgrade = true)]
		public string name;
		[Column(Upgrade = true)]
		public string icon;
		[Column(Upgrade = true)]
		public int count;
		[Column(Upgrade = true)]
		public int count_limit;
		[Column(Upgrade = true)]
		public string tips;
		[Column(Upgrade = true)]
		public string unlock_condition;
		[Column(Upgrade = true)]
		public string price;
		[Column(Upgrade = true)]
		public int price_count;

		public override bool Equals(object obj)
		{
			// Throws on an argument of another type. A null argument or a null ID fails on the
			// comparison below.
			ItemInfo a = (ItemInfo) obj; 
			// Equality ignores every column but ID.
			return ID.Equals(a.ID);
		}
		
		/// <summary>
		/// Reads and writes ID directly, so setting DataId changes the primary key.
		/// </summary>
		[Column(Ignore = true)]
		public virtual string DataId
		{
			get { return ID; }
			set { ID = value; }
		}
	}
}

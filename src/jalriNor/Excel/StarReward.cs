/*
 * One star reward row keyed by ID, giving an item id and count along with a star count. Equality
 * and DataId use only ID.
 */
using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Excel
{
	[Serializable]
	public class StarReward : IDataItem<string>
	{
		[Column(IsPrimaryKey = true)]
		public string ID;
		[Column(Upgrade = true)]
		public string item_id;
		[Column(Upgrade = true)]
		public int item_count;
		[Column(Upgrade = true)]
		public int star_count;

		public override bool Equals(object obj)
		{
			// The cast throws for another type, and a null argument fails when its ID is read.
			StarReward a = (StarReward) obj; 
			return ID.Equals(a.ID);
		}
		
		/// <summary>
		/// Aliases ID and is ignored as a column.
		/// </summary>
		[Column(Ignore = true)]
		public virtual string DataId
		{
			get { return ID; }
			set { ID = value; }
		}
	}
}

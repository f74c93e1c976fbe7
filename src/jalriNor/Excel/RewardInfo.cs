/*
 * One reward row keyed by ID, pointing at an item id and count under a separate key column.
 * Equality and DataId use ID, not key.
 */
using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Excel
{
	[Serializable]
	public class RewardInfo : IDataItem<string>
	{
		[Column(IsPrimaryKey = true)]
		public string ID;
		/// <summary>
		/// Not the primary key, so several rows may share one key.
		/// </summary>
		[Column(Upgrade = true)]
		public string key;
		[Column(Upgrade = true)]
		public string item_id;
		[Column(Upgrade = true)]
		public int item_count;

		public override bool Equals(object obj)
		{
			// The cast throws for another type, and a null argument fails when its ID is read.
			RewardInfo a = (RewardInfo) obj; 
			return ID.Equals(a.ID);
		}
		
		[Column(Ignore = true)]
		public virtual string DataId
		{
			// Returns ID, not the key field above.
			get { return ID; }
			set { ID = value; }
		}
	}
}

using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Excel
{
	/// <summary>
	/// A day of the daily bonus (name Day1..Day7); claimed is the player's.
	/// </summary>
	[Serializable]
	public class DailyRewardInfo : IDataItem<string>
	{
		[Column(IsPrimaryKey = true)]
		public string id;
		[Column(Upgrade = true)]
		public string name;
		[Column(Upgrade = true)]
		public string icon;
		[Column(Upgrade = true)]
		public int reward_count;
		[Column]
		public bool claimed;

		public override bool Equals(object obj)
		{
			DailyRewardInfo a = (DailyRewardInfo) obj; 
			return id.Equals(a.id);
		}
		
		[Column(Ignore = true)]
		public virtual string DataId
		{
			get { return id; }
			set { id = value; }
		}
	}
}

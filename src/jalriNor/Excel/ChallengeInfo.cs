/*
 * Holds one challenge-level row for the ORM, keyed by id. DataId reads and writes that same id for
 * IDataItem users and is left out of the table by Ignore. Two rows count as equal when their ids
 * match, whatever their other fields hold.
 */
using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Excel
{
	/// <summary>
	/// A challenge level; the columns without Upgrade are the player's progress.
	/// </summary>
	[Serializable]
	public class ChallengeInfo : IDataItem<string>
	{
		[Column(IsPrimaryKey = true)]
		public string id;
		[Column(Upgrade = true)]
		public int id_order;
		[Column]
		public bool is_locked;
		[Column(Upgrade = true)]
		public string map_info;
		[Column]
		public int reward;
		[Column(Upgrade = true)]
		public int reward_complete;
		[Column(Upgrade = true)]
		public int skill_point;
		[Column]
		public bool star1_get;
		[Column]
		public bool star2_get;
		[Column]
		public bool star3_get;
		[Column]
		public bool first_start;
		[Column]
		public bool first_complete;

		public override bool Equals(object obj)
		{
			ChallengeInfo a = (ChallengeInfo) obj; 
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

/*
 * ORM row for one ball kind, keyed by id, with its speed and damage stats.
 */
using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Excel
{
	/// <summary>
	/// A ball kind; unlock is the player's.
	/// </summary>
	[Serializable]
	public class BallInfo : IDataItem<string>
	{
		[Column(IsPrimaryKey = true)]
		public string id;
		/// <summary>
		/// Upgrade columns take the seed's values whenever the database is rebuilt for a new
		/// version.
		/// </summary>
		[Column(Upgrade = true)]
		public int lv;
		[Column(Upgrade = true)]
		public string name;
		[Column(Upgrade = true)]
		public float damage;
		[Column(Upgrade = true)]
		public float initial_speed;
		[Column(Upgrade = true)]
		public string speed_raise;
		[Column(Upgrade = true)]
		public float max_speed;
		[Column]
		public bool unlock;

		/// <summary>
		/// Equality compares ids only; obj must be a BallInfo.
		/// </summary>
		public override bool Equals(object obj)
		{
			BallInfo a = (BallInfo) obj; 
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

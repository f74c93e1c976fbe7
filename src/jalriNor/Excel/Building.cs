using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Excel
{
	/// <summary>
	/// A brick or tower; id is a BricksURL field name, unlock is the player's.
	/// </summary>
	[Serializable]
	public class Building : IDataItem<string>
	{
		[Column(IsPrimaryKey = true)]
		public string id;
		[Column(Upgrade = true)]
		public int intID;
		[Column(Upgrade = true)]
		public float hp;
		[Column(Upgrade = true)]
		public float power;
		[Column(Upgrade = true)]
		public int skill_point;
		[Column]
		public bool unlock;

		public override bool Equals(object obj)
		{
			Building a = (Building) obj; 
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

using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Excel
{
	/// <summary>
	/// Gems to finish a build with up to cooldown_max seconds left; rows ascend by cooldown_max.
	/// </summary>
	[Serializable]
	public class CooldownPrice : IDataItem<string>
	{
		[Column(IsPrimaryKey = true)]
		public string id;
		[Column(Upgrade = true)]
		public int cooldown_max;
		[Column(Upgrade = true)]
		public int gem_count;

		public override bool Equals(object obj)
		{
			CooldownPrice a = (CooldownPrice) obj; 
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

/*
 * One row keyed by key, with name, description, integer time and type, a price with a float count,
 * and a discount. It also holds trigger and start-time text, and the bought and triggered flags.
 * Equality and DataId use only key.
 */
using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Excel
{
	[Serializable]
	public class LtoInfo : IDataItem<string>
	{
		[Column(IsPrimaryKey = true)]
		public string key;
		[Column(Upgrade = true)]
		public string name;
		[Column(Upgrade = true)]
		public string description;
		[Column(Upgrade = true)]
		public int time;
		[Column(Upgrade = true)]
		public int type;
		[Column(Upgrade = true)]
		public string price;
		/// <summary>
		/// Unlike the other rows' integer counts, this count is a float.
		/// </summary>
		[Column(Upgrade = true)]
		public float price_count;
		[Column(Upgrade = true)]
		public string discount;
		[Column(Upgrade = true)]
		public string trigger;
		[Column(Upgrade = true)]
		public string start_time;
		/// <summary>
		/// is_bought and triggered are columns, so these flags are stored with the row.
		/// </summary>
		[Column(Upgrade = true)]
		public bool is_bought;
		[Column(Upgrade = true)]
		public bool triggered;
		[Column(Upgrade = true)] 
		public string icon;

		public override bool Equals(object obj)
		{
			// The cast throws for another type. A null argument or a null key fails on the next
			// line.
			LtoInfo a = (LtoInfo) obj; 
			return key.Equals(a.key);
		}
		
		/// <summary>
		/// Ignored as a column, since it aliases key.
		/// </summary>
		[Column(Ignore = true)]
		public virtual string DataId
		{
			get { return key; }
			set { key = value; }
		}
	}
}

/*
 * One produce row keyed by id, with count, an integer time and a start time stored as text.
 * Equality and DataId use only id.
 */
using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Excel
{
	[Serializable]
	public class ProduceInfo : IDataItem<string>
	{
		[Column(IsPrimaryKey = true)]
		public string id;
		[Column(Upgrade = true)]
		public int count;
		[Column(Upgrade = true)]
		public int time;
		[Column(Upgrade = true)]
		public string startTime;

		public override bool Equals(object obj)
		{
			// Throws for a non-ProduceInfo argument. A null argument or null id fails when
			// compared.
			ProduceInfo a = (ProduceInfo) obj; 
			return id.Equals(a.id);
		}
		
		/// <summary>
		/// Aliases id and is ignored as a column.
		/// </summary>
		[Column(Ignore = true)]
		public virtual string DataId
		{
			get { return id; }
			set { id = value; }
		}
	}
}

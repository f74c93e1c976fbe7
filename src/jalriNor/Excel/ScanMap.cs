using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Excel
{
	[Serializable]
	public class ScanMap : IDataItem<string>
	{
		[Column(IsPrimaryKey = true)]
		public string id;
		[Column(Upgrade = true)]
		public string name;
		[Column(Upgrade = true)]
		public string editor;
		[Column(Upgrade = true)]
		public string content;
		[Column(Upgrade = true)]
		public string time;

		/// <summary>
		/// Equal whenever id matches, ignoring content. The cast throws for non-ScanMap objects,
		/// and a null id throws.
		/// </summary>
		public override bool Equals(object obj)
		{
			ScanMap a = (ScanMap) obj; 
			return id.Equals(a.id);
		}
		
		/// <summary>
		/// Not a column; DataId reads and writes id.
		/// </summary>
		[Column(Ignore = true)]
		public virtual string DataId
		{
			get { return id; }
			set { id = value; }
		}
	}
}

/*
 * One local map row keyed by id, holding name, editor, content and a time kept as a string. Equals
 * and DataId both work only through id.
 */
using System;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Excel
{
	[Serializable]
	public class LocalMap : IDataItem<string>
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

		public override bool Equals(object obj)
		{
			// The cast throws for a non-LocalMap argument, and a null one fails when its id is
			// read.
			LocalMap a = (LocalMap) obj; 
			return id.Equals(a.id);
		}
		
		/// <summary>
		/// Excluded from columns as it just mirrors id.
		/// </summary>
		[Column(Ignore = true)]
		public virtual string DataId
		{
			get { return id; }
			set { id = value; }
		}
	}
}

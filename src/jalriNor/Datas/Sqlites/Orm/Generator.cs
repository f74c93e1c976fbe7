using System.Collections.Generic;

namespace jalriNor.Datas.Sqlites.Orm
{
	/// <summary>
	/// Describes a database: its tables are the row classes in the generator's own namespace and
	/// assembly, its seed is the SQL resource named after the database file. A stored version that
	/// differs from GetVersion makes the model rebuild the data from the seed.
	/// </summary>
	public abstract class Generator
	{
		public abstract List<GenerateInfo> GetGenerateInfos();

		public virtual int GetVersion()
		{
			return 1;
		}
	}
}

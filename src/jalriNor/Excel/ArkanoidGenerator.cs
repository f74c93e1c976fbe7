/*
 * Generator subclass that reports version 1 and supplies no generate infos.
 */
using System.Collections.Generic;
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel
{
	public partial class ArkanoidGenerator : Generator
	{
		public override List<GenerateInfo> GetGenerateInfos()
		{
			// Gives null, not an empty list.
			return null;
		}

		public override int GetVersion()
		{
			return 1;
		}
	}
}

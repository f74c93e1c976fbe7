namespace jalriNor.Datas.Sqlites.Orm
{
	/// <summary>
	/// An entry of Generator.GetGenerateInfos.
	/// </summary>
	public class GenerateInfo
	{
	}
}

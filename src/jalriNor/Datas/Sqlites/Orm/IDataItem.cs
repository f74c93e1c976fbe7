namespace jalriNor.Datas.Sqlites.Orm
{
	/// <summary>
	/// A row with a key of type TKey.
	/// </summary>
	public interface IDataItem<TKey>
	{
		TKey DataId { get; set; }
	}
}

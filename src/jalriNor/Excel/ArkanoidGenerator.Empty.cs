using UnityEngine;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using Debug = UnityEngine.Debug;

namespace jalriNor.Excel
{
    public partial class ArkanoidGenerator:Generator
    {
    }
}

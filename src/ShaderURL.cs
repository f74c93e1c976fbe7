/*
 * Maps wall building IDs to material paths through reflection on its public static fields, so the
 * ID passed to GetShaderURL must match a field name exactly; for example, "wall_03" gives the
 * FK3_s path.
 */
using System.Reflection;

public class ShaderURL
{
    public static string wall_01 = "Materials/Materials_WS/ShaderMaterials/FK1_s";
    public static string wall_02 = "Materials/Materials_WS/ShaderMaterials/FK2_s";
    public static string wall_03 = "Materials/Materials_WS/ShaderMaterials/FK3_s";
    public static string wall_04 = "Materials/Materials_WS/ShaderMaterials/FK4_s";
    public static string wall_05 = "Materials/Materials_WS/ShaderMaterials/FK5_s";
    public static string wall_06 = "Materials/Materials_WS/ShaderMaterials/FK6_s";
    public static string wall_07 = "Materials/Materials_WS/ShaderMaterials/FK7_s";
    public static string wall_01_pre = "Materials/Materials_WS/ShaderMaterials/FK1_s_pre";

    public static string GetShaderURL(string buildingID)
    {
        // An unknown name makes GetField return null, and the next line then throws.
        FieldInfo field = typeof(ShaderURL).GetField(buildingID);
        return field.GetValue(new ShaderURL()).ToString();
    }
}

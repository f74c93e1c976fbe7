/*
 * Holds asset paths as public static string fields and resolves them by field name through
 * reflection, so a building ID such as "wall_01" must match a field name exactly. GetURL swaps the
 * path root unless SysInfoManager reports a high or mid system level. GetWSURL and GetUIURL
 * rewrite the "HXF" segment for other asset variants. Magic items and balls are looked up by array
 * index instead.
 */
using jalriNor.Unity;
using System.Reflection;

public class BricksURL
{
    public static string base_01="Prefabs/Prefabs_HXF/Towers/Base1";
    public static string collector_01 = "Prefabs/Prefabs_HXF/Towers/GoldCollecter1";
	public static string tower_magic_01="Prefabs/Prefabs_HXF/Towers/MagneticTower1";
	public static string tower_magic_02="Prefabs/Prefabs_HXF/Towers/MagneticTower2";
	public static string tower_heal_01="Prefabs/Prefabs_HXF/Towers/HealingTower1";
	public static string tower_heal_02="Prefabs/Prefabs_HXF/Towers/HealingTower2";
	public static string tower_item_01="Prefabs/Prefabs_HXF/Towers/ItemTower1";
    public static string tower_item_02 = "Prefabs/Prefabs_HXF/Towers/ItemTower2";

    public static string wall_01="Prefabs/Prefabs_HXF/Bricks/Brick1";
	public static string wall_02="Prefabs/Prefabs_HXF/Bricks/Brick2";
	public static string wall_03="Prefabs/Prefabs_HXF/Bricks/Brick3";
    public static string wall_04 = "Prefabs/Prefabs_HXF/Bricks/Brick4";
    public static string wall_05 = "Prefabs/Prefabs_HXF/Bricks/Brick5";
    public static string wall_06 = "Prefabs/Prefabs_HXF/Bricks/Brick6";
    public static string wall_07 = "Prefabs/Prefabs_HXF/Bricks/Brick7";
    public static string wall_08 = "Prefabs/Prefabs_HXF/Bricks/Brick8";
    public static string wall_09 = "Prefabs/Prefabs_HXF/Bricks/Brick9";
    public static string wall_10= "Prefabs/Prefabs_HXF/Bricks/Brick10";
    public static string wall_11 = "Prefabs/Prefabs_HXF/Bricks/Brick11";

    public static string tower_speed_01 = "Prefabs/Prefabs_HXF/Towers/SpeedTower1";
    public static string tower_speed_02 = "Prefabs/Prefabs_HXF/Towers/SpeedTower2";

    public static string[] magic_items = new string[] { "Prefabs/Prefabs_HXF/MagicItems/SkillPointItem", "Prefabs/Prefabs_HXF/MagicItems/Item", "Prefabs/Prefabs_HXF/MagicItems/WeakItem" };

    public static string[] balls = new string[] { "PelraTia/Balls/ball_01", "PelraTia/Balls/ball_02", "PelraTia/Balls/ball_03", "PelraTia/Balls/ball_04", "PelraTia/Balls/ball_05" };
    public static string GetURL(string buildingID)
    {
        // An unknown ID makes GetField return null, and the GetValue call below then throws. The
        // new BricksURL() argument only satisfies GetValue's signature, because a static field
        // ignores the instance.
        FieldInfo field = typeof(BricksURL).GetField(buildingID);
        // Low-end devices load from PelraTia, e.g. Prefabs/Prefabs_HXF/Bricks/Brick1 becomes
        // PelraTia/Bricks/Brick1.
        if (SysInfoManager.IsSysLevelHighOrMid)
        {
            return field.GetValue(new BricksURL()).ToString() ;
        }
        else
        {
            return field.GetValue(new BricksURL()).ToString().Replace("Prefabs/Prefabs_HXF", "PelraTia");
        }
    }

    public static string GetWSURL(string buildingID)
    {
        FieldInfo field = typeof(BricksURL).GetField(buildingID);
        // For example, wall_01 becomes Prefabs/Prefabs_WS/Bricks/Brick1. Replace changes every
        // occurrence of HXF in the path.
        string url = field.GetValue(new BricksURL()).ToString().Replace("HXF","WS");
        return url;
    }

    public static string GetUIURL(string buildingID)
    {
        FieldInfo field = typeof(BricksURL).GetField(buildingID);
        // For example, tower_heal_01 becomes Prefabs/Prefabs_WS/3DUI/Towers/HealingTower1.
        string url = field.GetValue(new BricksURL()).ToString().Replace("HXF","WS/3DUI");
        return url;
    }

    /// <summary>
    /// index must be 0 to 2 here and 0 to 4 in GetBallURL, or the array access throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static string GetMagicURL(int index)
    {
        return magic_items[index];
    }

    public static string GetBallURL(int index)
    {
        return balls[index];
    }
}

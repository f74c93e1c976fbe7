/// <summary>
/// Names the sound and music clips as static strings and picks a hit sound for each building ID.
/// GetBrickSound maps wall_01 and wall_10 to grass, wall_02 and wall_11 to wood, wall_03 and
/// wall_04 to brick, and collector_01 to diamond. Every other ID, null included, falls through to
/// the metal sound.
/// </summary>
public class SoundURL
{
    public static string BGM_MAINPAGE = "bgm_mainpage";
    public static string BUTTON = "btn";
    public static string DEBUFF = "debuff";
    public static string HIT_DIAMOND = "hit_diamond";
    public static string HIT_GRASS = "hit_grass";
    public static string HIT_METAL = "hit_metal";
    public static string HIT_WALL = "hit_wall";
    public static string HIT_WOOD = "hit_wood";
    public static string RELOAD = "reload";
    public static string SKILL_BOMB = "skill_bomb";
    public static string SKILL_POINT = "skill_point";
    public static string SKILL_SMASH = "skill_smash";
    public static string SKILL_SPLIT = "skill_split";
    public static string BGM_GAME = "bgm_game";
    public static string SKILL_FLASH = "skill_flash";
    public static string HIT_BRICK = "hit_brick";
    public static string WIN = "win";
    public static string GEM = "gem";

    public static string GetBrickSound(string buildingID)
    {
        switch (buildingID)
        { 
            case "wall_01":
            case "wall_10":
                return HIT_GRASS;
            case "wall_02":
            case "wall_11":
                return HIT_WOOD;
            case "wall_03":
            case "wall_04":
                return HIT_BRICK;
            case "collector_01":
                return HIT_DIAMOND;
            default:
                return HIT_METAL;
        }
    }
}

using UnityEngine;

/// <summary>
/// The player's progress, kept in PlayerPrefs: stars per level and per pack, stars in all, and the
/// levels open.
/// </summary>
public static class Profile
{
    public static int GetStarInLevel(int level, int pack)
    {
        return PlayerPrefs.GetInt("Star" + pack + "_" + level);
    }

    public static void SetStarInPack(int level, int stars, int pack)
    {
        PlayerPrefs.SetInt("Star" + pack + "_" + level, stars);
    }

    // The stars of the whole pack that the level is in.
    public static int GetAmountStarsInPack(int level, int pack)
    {
        return PlayerPrefs.GetInt("StarsInPack" + pack);
    }

    public static void SetAmountStarsInPack(int level, int stars, int pack)
    {
        PlayerPrefs.SetInt("StarsInPack" + pack, stars);
    }

    public static int StarsAmountPlayer
    {
        get { return PlayerPrefs.GetInt("StarsAmountPlayer"); }
        set { PlayerPrefs.SetInt("StarsAmountPlayer", value); }
    }

    public static bool GetLevelOpenInPack(int level, int pack)
    {
        return PlayerPrefs.GetInt("Open" + pack + "_" + level) == 1;
    }

    public static void SetLevelOpenInPack(int level, bool open, int pack)
    {
        PlayerPrefs.SetInt("Open" + pack + "_" + level, open ? 1 : 0);
    }
}

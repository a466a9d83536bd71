using UnityEngine;

/// <summary>
/// Scene names: the level select, and the levels, named Level followed by their number.
/// </summary>
public static class Scenes
{
    public const string SelectLevel = "SelectLevel";
    public const string Level = "Level";

    public static int GetNomberLevel()
    {
        return int.Parse(Application.loadedLevelName.Substring(Level.Length));
    }

    public static string GetTextNomberLevel
    {
        get { return GetNomberLevel().ToString(); }
    }
}

using UnityEngine;

/// <summary>
/// Loads scenes: each load lifts the pause and starts the level with an empty map and no score.
/// </summary>
public static class ControllerScenes
{
    public static void LevelLoad(string name, bool stopMusic, bool saveProfile)
    {
        ControllerGamePause.Pause = false;
        if (stopMusic) {
            Music.PlayReplace(MusicList.None);
        }
        if (saveProfile) {
            PlayerPrefs.Save();
        }
        Map.instance = new Map();
        ControllerScores.Reset();
        Application.LoadLevel(name);
    }

    public static void LevelRestart()
    {
        LevelLoad(Application.loadedLevelName, false, false);
    }

    public static void LevelNext()
    {
        LevelLoad(Scenes.Level + (Scenes.GetNomberLevel() + 1), false, false);
    }
}

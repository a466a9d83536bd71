// Test helpers: a test builds its level in the host's loader and loads it through the game's own
// ControllerScenes.LevelLoad, then runs frames. The stand-in has one scene, so tests run one at a time.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Board
{
    public const float FRAME = 1 / 30f;

    static Board()
    {
        Scene.Prefabs();
    }

    /// <summary>Loads Level1 as the scene objects of every level, a shown map block, and what build adds to it.</summary>
    public static MapBlock Load(System.Action<MapBlock> build, float levelTime = 120)
    {
        MapBlock block = null;
        PlayerPrefs.DeleteAll();
        Host.Loader = name => {
            Scene.Controllers(levelTime);
            block = Scene.Make<MapBlock>("MapBlock", null, Vector3.zero);
            block.show = true;
            build(block);
        };
        ControllerScenes.LevelLoad("Level1", false, false);
        return block;
    }

    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += FRAME) {
            Host.Frame(FRAME);
        }
    }

    /// <summary>Runs frames until done holds, for at most the seconds given; says whether it holds.</summary>
    public static bool RunUntil(System.Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += FRAME) {
            Host.Frame(FRAME);
        }
        return done();
    }

    public static T Find<T>() where T : Object
    {
        T[] found = Object.FindObjectsOfType<T>();
        return found.Length > 0 ? found[0] : null;
    }

    /// <summary>The digits a display shows, read from the names of the digit objects below it.</summary>
    public static string Read(Component display)
    {
        string s = "";
        foreach (Transform t in display.GetComponentsInChildren<Transform>()) {
            if (t.name.Length == 1) s += t.name;
        }
        return s;
    }

    /// <summary>Presses the left mouse button over the button, as a player would, for one frame.</summary>
    public static void Press(Component button)
    {
        Host.SetInput(Camera.main.WorldToScreenPoint(button.transform.position), true, false);
        Host.Frame(FRAME);
    }
}

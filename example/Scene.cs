// The host's part for the example (Unity does this from its scene and prefab files): builds the
// game's prefabs as assets under Resources, the scene objects every level has, and one small level,
// in the engine stand-in. Art is a blank placeholder: a MeshRenderer with nothing to draw.
using UnityEngine;

public static class Scene
{
    private static readonly string[] effects = {
        "Plasma1", "Plasma2", "LaserFire", "Laser", "LaserExplore", "TeleportIn", "MineExp",
        "SheepDead", "ExitShowing", "ExitContact", "SwitchParticles"
    };

    public static AudioClip Clip(string name)
    {
        return AudioClip.Create(name, 22050, 1, 44100, false);
    }

    public static GameObject Effect(string name)
    {
        return (GameObject)Resources.Load("Prefabs/FX/" + name);
    }

    /// <summary>A game object with a blank renderer and a component of kind T, placed in its parent.</summary>
    public static T Make<T>(string name, Transform parent, Vector3 localPosition) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        go.AddComponent<MeshRenderer>();
        return (typeof(T) == typeof(Transform)) ? (T)(Component)go.transform : go.AddComponent<T>();
    }

    /// <summary>Digits, effects, the score pop-up and the four panels, as assets.</summary>
    public static void Prefabs()
    {
        for (int i = 0; i < 10; i++) {
            Host.Prefab("Prefabs/GUI/Numbers/" + i, new GameObject(i.ToString()).AddComponent<MeshRenderer>().gameObject);
        }
        foreach (string name in effects) {
            Host.Prefab("Prefabs/FX/" + name, new GameObject(name));
        }
        Nomber3D n3d = Make<Nomber3D>("Nomber3D", null, Vector3.zero);
        n3d.numberPos = Make<Transform>("numberPos", n3d.transform, Vector3.zero);
        Host.Prefab("Prefabs/GUI/Nomber3D", n3d.gameObject);

        PanelLevelCompleted done = Panel<PanelLevelCompleted>(3);
        Transform t = done.transform;
        done.nomber = Make<My3DGuiNumber>("nomber", t, new Vector3(0, 0.5f, 0));
        done.nomber.complectNumbers = new Transform[] {
            Make<Transform>("slot0", done.nomber.transform, new Vector3(0.1f, 0, 0)),
            Make<Transform>("slot1", done.nomber.transform, Vector3.zero)
        };
        done.scoreLine = Line(t, 0.3f);
        done.statSheep = Line(t, 0.1f);
        done.statEnergy = Line(t, 0);
        done.bossStateTic = Line(t, -0.1f);
        done.bossStateTo = Line(t, -0.2f);
        done.statSheepPanel = Make<Transform>("statSheepPanel", t, new Vector3(-0.3f, 0.1f, 0));
        done.statEnergyPanel = Make<Transform>("statEnergyPanel", t, new Vector3(0.3f, 0.1f, 0));
        done.bossStateElement = Make<Transform>("bossStateElement", t, new Vector3(0, -0.15f, 0));
        for (int i = 0; i < 3; i++) {
            done.LevelRating[i] = Make<Transform>("star" + i, t, new Vector3(i * 0.3f - 0.3f, 0.4f, 0));
            done.LevelRating[i].renderer.enabled = false;
        }
        Host.Prefab("Prefabs/GUI/Panels/PanelLevelCompleted", done.gameObject);
        Host.Prefab("Prefabs/GUI/Panels/PanelLevelMenu", Panel<PanelLevelMenu>(3).gameObject);
        Host.Prefab("Prefabs/GUI/Panels/PanelSheepsOver", Panel<PanelSheepsOver>(2).gameObject);
        Host.Prefab("Prefabs/GUI/Panels/PanelTimeOver", Panel<PanelTimeOver>(2).gameObject);
    }

    // A panel 3 in front of the camera with a row of buttons; the menu's second one turns the sound off and on.
    private static T Panel<T>(int buttons) where T : Panel
    {
        T panel = Make<T>(typeof(T).Name, null, new Vector3(0, 0, 3));
        panel.panelElement = new Transform[0];
        panel.listButtoms = new PanelButton[buttons];
        for (int i = 0; i < buttons; i++) {
            Vector3 at = new Vector3(i * 0.6f - 0.6f, -0.4f, 0);
            PanelButton button = (panel is PanelLevelMenu && i == 1)
                ? Make<ButtonAudioOnOff>("Button" + i, panel.transform, at)
                : Make<PanelButton>("Button" + i, panel.transform, at);
            button.transform.localScale = new Vector3(0.4f, 0.2f, 0.1f);
            button.gameObject.AddComponent<BoxCollider>();
            panel.listButtoms[i] = button;
        }
        return panel;
    }

    private static My3DGuiLineNumbers Line(Transform parent, float y)
    {
        My3DGuiLineNumbers line = Make<My3DGuiLineNumbers>("Line", parent, new Vector3(0, y, 0));
        line.space = 0.1f;
        line.numberPos = Make<Transform>("numberPos", line.transform, Vector3.zero);
        return line;
    }

    /// <summary>What every level has: counters, controllers with their clips, music and the camera with the black back.</summary>
    public static void Controllers(float levelTime)
    {
        GameObject global = new GameObject("Global");
        global.AddComponent<GlobalBase>();
        ControllerAudio audio = global.AddComponent<ControllerAudio>();
        foreach (System.Reflection.FieldInfo field in typeof(ControllerAudio).GetFields()) {
            if (field.FieldType == typeof(AudioClip)) {
                field.SetValue(audio, Clip(field.Name));
            }
        }
        audio.clipsSheepCry = new AudioClip[] { Clip("cry1"), Clip("cry2") };
        audio.clipsSheepFun = new AudioClip[] { Clip("fun1"), Clip("fun2") };
        ControllerObjectLoad load = global.AddComponent<ControllerObjectLoad>();
        load.Numbers = new GameObject[10];
        for (int i = 0; i < 10; i++) {
            load.Numbers[i] = (GameObject)Resources.Load("Prefabs/GUI/Numbers/" + i);
        }
        load.FXParticleSheepDead = Effect("SheepDead");
        global.AddComponent<ControllerGamePause>();
        global.AddComponent<ControllerTime>().levelTime = levelTime;
        global.AddComponent<ControllerMouse>();
        global.AddComponent<PanelsController>();
        foreach (MusicList track in new MusicList[] { MusicList.LevelMusic1, MusicList.Win, MusicList.GameOver }) {
            AudioSource source = Make<AudioSource>(track.ToString(), global.transform, Vector3.zero);
            source.clip = Clip(track.ToString());
            source.loop = true;
            source.gameObject.AddComponent<Music>().track = track;
            // The level's music plays from its start (play on awake); the others wait for Music.PlayReplace.
            if (track == MusicList.LevelMusic1) {
                source.Play();
            }
        }

        Camera camera = Make<Camera>("Main Camera", null, new Vector3(2.5f, 8, 0));
        camera.tag = "MainCamera";
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        camera.gameObject.AddComponent<ControllerCamera>();
        // Behind the panels (3 before the camera), before the board (8 below it).
        Make<PanelBlackBack>("BlackBack", camera.transform, new Vector3(0, 0, 5));
    }

    public static CharacterSheep Sheep(float x, float z, MoveTo direction)
    {
        CharacterSheep sheep = Make<CharacterSheep>("Sheep", null, new Vector3(x, 0, z));
        sheep.tag = "Sheep";
        sheep.direction = direction;
        return sheep;
    }

    public static T Unit<T>(MapBlock block, float x, float z, float angle = 0) where T : Component
    {
        T unit = Make<T>(typeof(T).Name, block.transform, new Vector3(x, 0, z));
        unit.transform.localRotation = Quaternion.Euler(0, angle, 0);
        return unit;
    }

    /// <summary>
    /// Level1: a shown map block, a row of floor from x 0 to 5 with a fence at its far end; three
    /// sheep walk toward x 0. Taking the energy at x 2 opens the gate before x 0 and drops the exit
    /// portal there.
    /// </summary>
    public static void Level1()
    {
        Controllers(120);
        MapBlock block = Make<MapBlock>("MapBlock", null, Vector3.zero);
        block.show = true;
        for (int x = 0; x <= 5; x++) {
            Unit<MapFloor>(block, x, 0);
        }
        Unit<MapFence>(block, 6, 0, 90);
        FencePointOpen gate = Make<FencePointOpen>("Gate", null, new Vector3(1, 0, 0));
        gate.transform.rotation = Quaternion.Euler(0, 90, 0);
        for (int x = 3; x <= 5; x++) {
            Sheep(x, 0, MoveTo.right);
        }
        FinishPoints group = Energy(Exit(0, 0), 2, 0);
        group.fenceOpen = new FencePointOpen[] { gate };
        group.shoeExitTeleort = true;
        group.zoomCameraTo = 6;
        group.cameraMoveToX = 1;
    }

    public static TeleportExitLevel Exit(float x, float z)
    {
        TeleportExitLevel exit = Make<TeleportExitLevel>("Exit", null, new Vector3(x, 0, z));
        exit.FXShowing = Effect("ExitShowing");
        exit.FXContact = Effect("ExitContact");
        Make<Light>("ExitLight", exit.transform, Vector3.zero);
        return exit;
    }

    /// <summary>The energy of a level: group 0 with one point at (x, z), the exit given.</summary>
    public static FinishPoints Energy(TeleportExitLevel exit, float x, float z)
    {
        FinishPointsBase points = Make<FinishPointsBase>("Energy", null, Vector3.zero);
        points.teleport = exit;
        points.hideTeleportOnStart = true;
        FinishPoints group = Make<FinishPoints>("0", points.transform, Vector3.zero);
        group.shoeExitTeleorts = new TeleportExitLevel[0];
        group.fenceOpen = new FencePointOpen[0];
        group.fenceClose = new FencePointOpen[0];
        Make<Transform>("Point", group.transform, new Vector3(x, 0, z));
        return group;
    }
}

/*
 * Tests the units a sheep enters: two teleport kinds, the level exit with its energy groups, and a
 * switch a sheep sits on. It also checks how finished and lost sheep end a level. Row sets up
 * either teleport and checks the shared hide-and-return sequence, and each test then checks what
 * differs. Units register by cell in Map.instance.data, which many checks read.
 */
using UnityEngine;
using Xunit;

public class UnitTests
{
    // Floor x 0..6; sheep at 5 and 5.5 walk right (x-1) to a teleport of kind T at x 4 that sends to x 0,
    // the lane's end. The first is hidden, stopped and immortal for half a second, then comes back at x 0.
    static CharacterSheep[] Row<T>() where T : Component
    {
        CharacterSheep[] s = new CharacterSheep[2];
        Board.Load(block => {
            for (int x = 0; x <= 6; x++) {
                Scene.Unit<MapFloor>(block, x, 0);
            }
            // The unit stands at x 0; its entry, teleportGo, is a child 4 along x, and pointTo is
            // at x 0.
            T t = Scene.Unit<T>(block, 0, 0);
            // dynamic resolves teleportGo and pointTo by name at run time, so one helper sets them
            // on either teleport class.
            dynamic d = t;
            d.teleportGo = Scene.Make<Transform>("Go", t.transform, new Vector3(4, 0, 0)).gameObject;
            d.pointTo = Scene.Make<Transform>("To", null, new Vector3(0, 0, 0)).gameObject;
            s[0] = Scene.Sheep(5, 0, MoveTo.right);
            s[1] = Scene.Sheep(5.5f, 0, MoveTo.right);
        });
        // Within 3 s the first sheep is taken at x 4: it is hidden and stopped, and
        // RemoveCharacter fails while it is immortal.
        Assert.True(Board.RunUntil(() => s[0].Stop, 3));
        Assert.Equal(4, s[0].RetX);
        Assert.False(s[0].renderer.enabled);
        Assert.False(s[0].RemoveCharacter());
        Board.Run(0.4f);
        Assert.True(s[0].Stop);
        Assert.True(Board.RunUntil(() => !s[0].Stop, 0.2f));
        Assert.Equal(0, s[0].RetX);
        Assert.True(s[0].renderer.enabled && !s[0].Immortality);
        return s;
    }

    static GlobalBase g => GlobalBase.instance;

    static bool Heard(AudioClip clip)
    {
        return System.Array.Exists(Object.FindObjectsOfType<AudioSource>(), a => a.clip == clip);
    }

    [Fact]
    public void TeleportHidesEachCharacterHalfASecondThenGivesItBackAtPointTo()
    {
        CharacterSheep[] s = Row<Teleport>();
        Assert.True(s[1].Stop);
        // The teleport takes the second sheep too and returns it at x 0.
        Assert.True(Board.RunUntil(() => !s[1].Stop, 0.4f));
        Assert.Equal(0, s[1].RetX);
        // Facing off the floor, each turns back onto the lane.
        Board.Run(0.5f);
        Assert.True(s[0].RetXf > 0.5f && s[1].RetXf > 0.5f);
        // The teleport is registered at its entry cell (4, 0), not at its own x 0.
        Assert.True(Map.instance.data[new Vector3(4, 0, 0)] is Teleport);
    }

    [Fact]
    public void TeleportOneTakesOneCharacterThenLeavesTheMap()
    {
        CharacterSheep[] s = Row<TeleportOne>();
        TeleportOne t = Board.Find<TeleportOne>();
        // The one-use teleport lets the second sheep walk past x 4, and within 0.1 s it is gone
        // with its cell freed.
        Assert.False(s[1].Stop);
        Assert.True(s[1].RetXf < 4);
        Board.Run(0.1f);
        Assert.True(t == null);
        Assert.False(Map.instance.data.ContainsKey(new Vector3(4, 0, 0)));
    }

    [Fact]
    public void ExitDropsInCountsSheepAndTheLastLossCompletesTheLevel()
    {
        TeleportExitLevel exit = null;
        ArrowPlayer arrow = null;
        CharacterSheep b = null;
        Board.Load(block => {
            for (int x = 0; x <= 3; x++) {
                Scene.Unit<MapFloor>(block, x, 0);
            }
            arrow = Scene.Make<ArrowPlayer>("Arrow", null, Vector3.zero);
            exit = Scene.Exit(0, 0);
            Scene.Energy(exit, 9, 9);
            Scene.Sheep(3, 0, MoveTo.right);
            b = Scene.Sheep(8, 8, MoveTo.right);
        });
        Light light = exit.GetComponentsInChildren<Light>()[0];
        // For the first 3 s nothing finishes and the exit light is off while the arrow holds cell
        // 0.
        Board.Run(3);
        Assert.Equal(0, g.SheepCountFinishh);
        Assert.False(light.enabled);
        exit.PlayFX();
        Board.Run(1);
        Assert.True(Map.instance.data[Vector3.zero] is ArrowPlayer);
        Assert.NotEqual(new Vector3(2.5f, 8, 0), Camera.main.transform.position);
        // After PlayFX the exit takes the arrow's cell within 3 s, the arrow is destroyed and the
        // light comes on.
        Assert.True(Board.RunUntil(() => Map.instance.data[Vector3.zero] == (IUnit)exit, 2));
        Assert.True(arrow == null);
        Assert.True(light.enabled);
        Assert.True(Board.RunUntil(() => g.SheepCountFinishh == 1, 5));
        Assert.Equal(0, g.SheepCountRemove);
        Assert.True(ControllerScores.Scores > 0);
        Assert.Null(Board.Find<PanelLevelCompleted>());
        // Removing b, the one sheep left, returns true; with one sheep finished, that brings up
        // the level completed panel.
        Assert.True(b.RemoveCharacter());
        Assert.Equal(1, g.SheepCountRemove);
        Assert.NotNull(Board.Find<PanelLevelCompleted>());
    }

    [Fact]
    public void SwitchHoldsASittingSheepAndTheLastLossEndsTheLevel()
    {
        TransformButSheep sw = null;
        CharacterSheep a = null, b = null;
        Board.Load(block => {
            for (int x = 0; x <= 6; x++) {
                if (x != 2) Scene.Unit<MapFloor>(block, x, 0);
            }
            sw = Scene.Unit<TransformButSheep>(block, 2, 0);
            sw.particleFx = Scene.Effect("SwitchParticles");
            a = Scene.Sheep(4, 0, MoveTo.right);
            b = Scene.Sheep(6, 0, MoveTo.right);
        });
        // a sits on the switch cell at x 2 within 4 s and is held exactly there.
        Assert.True(Board.RunUntil(() => sw.getDown, 4));
        Board.Run(0.5f);
        Assert.Equal(2f, a.RetXf);
        Assert.True(a.RemoveCharacter());
        // Once a is removed the switch rises the next frame, and b takes its place.
        Board.Run(Board.FRAME);
        Assert.False(sw.getDown);
        Assert.True(Board.RunUntil(() => sw.getDown, 2));
        Board.Run(0.5f);
        Assert.Equal(2f, b.RetXf);
        // showBlock frees b, which walks on below x 1.5 within a second.
        sw.showBlock = true;
        Board.Run(1);
        Assert.True(b.RetXf < 1.5f);
        Assert.Null(Board.Find<PanelSheepsOver>());
        // With no sheep finished, losing the last one brings up sheeps over instead of level
        // completed.
        Assert.True(b.RemoveCharacter());
        Assert.NotNull(Board.Find<PanelSheepsOver>());
    }

    [Fact]
    public void EnergyGroupsAreTakenInOrderAndEachOpensTheWay()
    {
        FinishPoints g1 = null;
        FencePointOpen open = null;
        Board.Load(block => {
            for (int x = 0; x <= 5; x++) {
                Scene.Unit<MapFloor>(block, x, 0);
            }
            Scene.Sheep(5, 0, MoveTo.right);
            FinishPoints g0 = Scene.Energy(Scene.Exit(0, 3), 2, 0);
            // g1 is a second group beside g0, with one point at x 4 and no exits or fences; its
            // camera target is x 1, z 2, zoom 6.
            g1 = Scene.Make<FinishPoints>("1", g0.transform.parent, Vector3.zero);
            Scene.Make<Transform>("Point", g1.transform, new Vector3(4, 0, 0));
            g1.shoeExitTeleorts = new TeleportExitLevel[0];
            g1.fenceOpen = g1.fenceClose = new FencePointOpen[0];
            g1.zoomCameraTo = 6;
            g1.cameraMoveToX = 1;
            g1.cameraMoveToZ = 2;
            open = Scene.Make<FencePointOpen>("Open", null, new Vector3(5, 0, 5));
            g0.fenceOpen = new FencePointOpen[] { open };
            // Taking g0 must open the fence at (5, 5) and close the one at (4, 5), whose open flag
            // starts true.
            g0.fenceClose = new FencePointOpen[] { Scene.Make<FencePointOpen>("Close", null, new Vector3(4, 0, 5)) };
            g0.fenceClose[0].open = true;
            g0.shoeExitTeleort = true;
            g0.showMapBlock = Scene.Make<MapBlock>("More", null, Vector3.zero);
            Scene.Unit<MapFloor>(g0.showMapBlock, 3, 3);
        });
        Board.Run(1.5f);
        Assert.Equal(2, g.EnergyPointsAmount);
        Assert.Equal(0, g.EnergyPointsAmountTake);
        Assert.True(MapFence.FenceIs(5, 5, MoveTo.up) && open.renderer.enabled);
        Assert.False(MapFence.FenceIs(4, 5, MoveTo.up));
        // The first take switches both fences at once but does not play the all-energy sound. g0's
        // extra block shows its floor at (3, 3) only seconds later.
        Assert.True(Board.RunUntil(() => g.EnergyPointsAmountTake == 1, 2));
        Board.Run(0.1f);
        Assert.False(MapFence.FenceIs(5, 5, MoveTo.up) || open.renderer.enabled);
        Assert.True(MapFence.FenceIs(4, 5, MoveTo.up));
        Assert.False(Heard(ControllerAudio.thisLink.allEnergy));
        Assert.False(MapFloor.FloorIs(3, 3));
        Board.Run(3);
        Assert.True(MapFloor.FloorIs(3, 3));
        Assert.True(Map.instance.data[new Vector3(0, 0, 3)] is TeleportExitLevel);
        Assert.True(Board.RunUntil(() => g.EnergyPointsAmountTake == 2, 4));
        Board.Run(0.1f);
        // The second take plays allEnergy, and within 3 s the camera settles near (1, 6, 2): x and
        // z from g1's camera fields, height from zoomCameraTo.
        Assert.True(Heard(ControllerAudio.thisLink.allEnergy));
        Board.Run(3);
        Assert.True(Vector3.Distance(Camera.main.transform.position, new Vector3(1, 6, 2)) < 0.2f);
    }
}

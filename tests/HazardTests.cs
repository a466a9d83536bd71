/*
 * Tests the hazards sheep meet: fences that turn them from either side, a falling floor, a turning
 * turret with its bolts, and a mine. Each test waits with Board.RunUntil for an event, so timings
 * are checked as windows rather than exact frames. Where no floor is built, the sheep keep their
 * place, which lets the bolt and mine tests set distances by hand.
 */
using UnityEngine;
using Xunit;

public class HazardTests
{
    // Lasers and mines play an Animation, so they get one as in the scene.
    static T Armed<T>(MapBlock block, float x, float z) where T : Component
    {
        T unit = Scene.Unit<T>(block, x, z);
        unit.gameObject.AddComponent<Animation>();
        return unit;
    }

    static void Row(MapBlock block, int from, int to)
    {
        for (int x = from; x <= to; x++) {
            Scene.Unit<MapFloor>(block, x, 0);
        }
    }

    [Fact]
    public void FenceBlocksBothSidesAndTurretCellIsFenced()
    {
        CharacterSheep a = null, b = null, c = null;
        Board.Load(block => {
            Row(block, 0, 4);
            Scene.Unit<MapFence>(block, 3, 0, 90);
            // A lane (0..2, 5) ends in a cross (2, 4..6) fenced toward (2, 4): c turns to (2, 6).
            for (int x = 0; x <= 2; x++) {
                Scene.Unit<MapFloor>(block, x, 5);
            }
            Scene.Unit<MapFloor>(block, 2, 4);
            Scene.Unit<MapFloor>(block, 2, 6);
            Scene.Unit<MapFence>(block, 2, 5);
            c = Scene.Sheep(0, 5, MoveTo.left);
            // The turret's hidden fences keep sheep off its floor cell; it shoots away, to x-1.
            Armed<Laser>(block, 0, 0).notRotate = true;
            a = Scene.Sheep(2, 0, MoveTo.right);
            b = Scene.Sheep(4, 0, MoveTo.right);
        });
        Host.Frame(Board.FRAME);
        // After a frame the right-facing fence table is empty, though b walks right into a fence.
        Assert.Empty(Map.instance.fence[(int)MoveTo.right]);
        bool aTurned = false, bTurned = false, cTurned = false;
        // 180 frames make six seconds. a keeps to 1..2 and b to 3..4, so the fence at x 3 stops
        // both sides, and each sheep must turn at least once.
        for (int i = 0; i < 180; i++) {
            Host.Frame(Board.FRAME);
            Assert.InRange(a.RetX, 1, 2);
            Assert.InRange(b.RetX, 3, 4);
            Assert.InRange(c.RetZ, 5, 6);
            aTurned |= a.RetX == 1;
            bTurned |= b.RetX == 3;
            cTurned |= c.RetZ == 6;
        }
        Assert.True(aTurned && bTurned && cTurned);
    }

    [Fact]
    public void FallingFloorShakesUnderSheepThenFalls()
    {
        FloorFall fall = null;
        CharacterSheep sheep = null;
        Board.Load(block => {
            Row(block, 0, 0);
            Row(block, 2, 2);
            fall = Scene.Unit<FloorFall>(block, 1, 0);
            sheep = Scene.Sheep(0, 0, MoveTo.left);
        });
        // The tile at x 1 shakes once the sheep, walking toward higher x, is standing on it.
        Assert.True(Board.RunUntil(() => fall.transform.position.x != 1, 3));
        Assert.Equal(1, sheep.RetX);
        Board.Run(0.8f);
        // It still counts as floor 0.8 s after shaking starts, leaves the map within 0.4 s more,
        // and then sinks hidden below y -1.
        Assert.True(MapFloor.FloorIs(1, 0));
        Assert.True(Board.RunUntil(() => !MapFloor.FloorIs(1, 0), 0.4f));
        Board.Run(1.1f);
        Assert.False(fall.renderer.enabled);
        Assert.True(fall.transform.position.y < -1);
    }

    [Fact]
    public void TurretFiresAfterDelayThenTurnsAndBoltEndsInTime()
    {
        Laser laser = null;
        Board.Load(block => {
            laser = Armed<Laser>(block, 2, 0);
            laser.delayOneShot = 1;
        });
        // The turret first becomes active; with delayOneShot 1, no bolt appears for 2.3 s after
        // that, then one comes within 0.4 s.
        Assert.True(Board.RunUntil(() => laser.UnitActive, 3));
        Board.Run(2.3f);
        Assert.Null(Board.Find<LaserShot>());
        Assert.True(Board.RunUntil(() => Board.Find<LaserShot>() != null, 0.4f));
        LaserShot bolt = Board.Find<LaserShot>();
        Assert.Equal(MoveTo.right, bolt.moveTo);
        Assert.True(laser.animation.isPlaying);
        Board.Run(0.2f);
        // MoveTo.right carries the bolt toward lower x.
        Assert.True(bolt.transform.position.x < 2);
        Board.Run(1.5f);
        // While that bolt still flies the turret turns to 90 degrees, and its next bolt goes down.
        Assert.Equal(90f, laser.transform.eulerAngles.y);
        Assert.True(bolt != null);
        Assert.True(Board.RunUntil(() => bolt == null, 0.4f));
        Assert.True(Board.RunUntil(() => Board.Find<LaserShot>() != null, 1));
        Assert.Equal(MoveTo.down, Board.Find<LaserShot>().moveTo);

        // A turret placed at 90 fires down first, then turns and fires left.
        Board.Load(block => Armed<Laser>(block, 2, 0).transform.localRotation = Quaternion.Euler(0, 90, 0));
        Assert.True(Board.RunUntil(() => Board.Find<LaserShot>() != null, 4));
        bolt = Board.Find<LaserShot>();
        Assert.Equal(MoveTo.down, bolt.moveTo);
        Assert.True(Board.RunUntil(() => bolt == null, 2.1f));
        Assert.True(Board.RunUntil(() => Board.Find<LaserShot>() != null, 3));
        Assert.Equal(MoveTo.left, Board.Find<LaserShot>().moveTo);
    }

    [Fact]
    public void BoltTakesFirstSheepOnlyAndStopsAtFence()
    {
        Laser laser = null;
        CharacterSheep s1 = null, s2 = null, s3 = null;
        Board.Load(block => {
            laser = Armed<Laser>(block, 5, 0);
            laser.notRotate = true;
            laser.pauseToNextShot = 1;
            Scene.Unit<MapFence>(block, 1, 0, 90);
            s1 = Scene.Sheep(3, 0, MoveTo.up);
            s2 = Scene.Sheep(2, 0, MoveTo.up);
            s3 = Scene.Sheep(0, 0, MoveTo.up);
        });
        // Firing right from x 5, the bolt takes s1 at x 3 first and ends there, so no bolt is
        // left.
        Assert.True(Board.RunUntil(() => s1 == null, 4));
        Assert.Equal(1, GlobalBase.instance.SheepCountRemove);
        Assert.Null(Board.Find<LaserShot>());
        Assert.True(Board.RunUntil(() => s2 == null, 1.2f));
        Assert.True(Board.RunUntil(() => Board.Find<LaserShot>() != null, 1.2f));
        LaserShot bolt = Board.Find<LaserShot>();
        // The next bolt ends at the fence at x 1, which spares s3 at x 0; notRotate keeps the
        // turret at 0 degrees.
        Assert.True(Board.RunUntil(() => bolt == null, 1));
        Assert.True(s3 != null);
        Assert.Equal(2, GlobalBase.instance.SheepCountRemove);
        Assert.Equal(0f, laser.transform.eulerAngles.y);
    }

    [Fact]
    public void MineArmsNearExplodesInRadiusAndFreesCell()
    {
        Mine mine = null;
        CharacterSheep a = null, b = null, c = null;
        // No floor: the sheep stand where they are put.
        Board.Load(block => {
            mine = Armed<Mine>(block, 2, 0);
            a = Scene.Sheep(3.2f, 0, MoveTo.up);
            b = Scene.Sheep(2, 1.9f, MoveTo.up);
            c = Scene.Sheep(2, -2.2f, MoveTo.up);
        });
        Assert.True(Board.RunUntil(() => mine.UnitActive, 3));
        Board.Run(0.5f);
        // a at 3.2, 1.2 from the mine, does not set it off, yet the mine already holds its cell
        // and a hidden fence at x 1.
        Assert.False(mine.animation.isPlaying);
        Assert.True(Map.instance.hideFence[(int)MoveTo.left].ContainsKey(new Vector3(1, 0, 0)));
        Assert.Same(mine, Map.instance.data[new Vector3(2, 0, 0)]);
        a.transform.position = new Vector3(3.05f, 0, 0);
        // At 1.05 away a stopped sheep still does not trigger the mine; once a moves again, it
        // does within a frame.
        a.Stop = true;
        Board.Run(0.2f);
        Assert.False(mine.animation.isPlaying);
        a.Stop = false;
        Host.Frame(Board.FRAME);
        Assert.True(mine.animation.isPlaying);
        Board.Run(1.8f);
        // It bursts between 1.8 and 2.3 s after the trigger: a at 1.05 and b at 1.9 are within
        // reach, but c at 2.2 is not.
        Assert.True(b != null && mine != null);
        Assert.True(Board.RunUntil(() => mine == null, 0.5f));
        Assert.True(a == null && b == null && c != null);
        Assert.Equal(2, GlobalBase.instance.SheepCountRemove);
        // The blast frees the mine's cell and its hidden fence.
        Assert.False(Map.instance.data.ContainsKey(new Vector3(2, 0, 0)));
        Assert.False(Map.instance.hideFence[(int)MoveTo.left].ContainsKey(new Vector3(1, 0, 0)));
    }
}

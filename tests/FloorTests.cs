/*
 * Checks that floor tiles mark their map cells only some time after loading, that a sheep on a
 * three-tile row stays on it, and that destroying or removing a tile clears its cell.
 */
using UnityEngine;
using Xunit;

public class FloorTests
{
    [Fact]
    public void ShownTileMarksItsCellAndSheepKeepToFloor()
    {
        CharacterSheep sheep = null;
        MapFloor far = null;
        Board.Load(block => {
            for (int x = 0; x < 3; x++) {
                far = Scene.Unit<MapFloor>(block, x, 0);
            }
            sheep = Scene.Sheep(0, 0, MoveTo.up);
        });
        // A tile's cell is still unmarked 0.2 s in, but it is marked by 1.2 s.
        Board.Run(0.2f);
        Assert.False(MapFloor.FloorIs(2, 0));
        Board.Run(1);
        Assert.True(MapFloor.FloorIs(2, 0));
        for (int i = 0; i < 150; i++) {
            Host.Frame(Board.FRAME);
            Assert.Equal(0, sheep.RetZ);
            Assert.InRange(sheep.RetX, 0, 2);
        }
        far.Destruction();
        Assert.False(MapFloor.FloorIs(2, 0));
        MapFloor.RemevoeFloorObject(1, 0);
        Board.Run(0.1f);
        Assert.False(Map.instance.floorMonoBeh.ContainsKey(new Vector3(1, 0, 0)));
    }
}

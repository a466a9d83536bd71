using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level's grid, keyed by cell (x, 0, z): fences per direction, floor, and the unit on each cell.
/// It exists before any unit's Awake; ControllerScenes makes an empty one for each level it loads.
/// </summary>
public class Map
{
    public static Map instance = new Map();

    public Dictionary<Vector3, bool>[] fence = NewDirections();
    public Dictionary<Vector3, bool>[] hideFence = NewDirections();
    public Dictionary<Vector3, bool> floor = new Dictionary<Vector3, bool>();
    public Dictionary<Vector3, MapFloor> floorMonoBeh = new Dictionary<Vector3, MapFloor>();
    public Dictionary<Vector3, IUnit> data = new Dictionary<Vector3, IUnit>();

    // One dictionary for each direction, indexed by (int)MoveTo.
    private static Dictionary<Vector3, bool>[] NewDirections()
    {
        return new Dictionary<Vector3, bool>[] {
            new Dictionary<Vector3, bool>(), new Dictionary<Vector3, bool>(),
            new Dictionary<Vector3, bool>(), new Dictionary<Vector3, bool>()
        };
    }

    public void AddData(int x, int z, IUnit unit)
    {
        data[new Vector3(x, 0, z)] = unit;
    }

    public void DelData(int x, int z)
    {
        data.Remove(new Vector3(x, 0, z));
    }
}

/*
 * A fence segment on the grid's cell edges, plus the static helpers for the fence maps in Map.
 * Each direction has its own dictionary keyed by cell, and an entry means that leaving that cell
 * in that direction is blocked. A single fence therefore writes one entry for each side of the
 * edge it stands on. FenceIs also consults hidden fences, which HideFenceSet places around an
 * occupied cell, and FenceIsTurn uses both to pick a mover's next direction.
 */
using UnityEngine;

public class MapFence : MonoBehaviour, IBossDestructions, IUnit, IUnitMapShow
{
    private int angle;
    private int x;
    private int z;

    private Transform _transform;
    private bool _unitActive;
    private bool _show;

    void Awake()
    {
        // Position and yaw are cached as whole numbers here because Set uses them later, whenever
        // UnitActive or Destruction changes the map.
        _transform = transform;
        x = Mathf.RoundToInt(_transform.position.x);
        z = Mathf.RoundToInt(_transform.position.z);
        angle = Mathf.RoundToInt(_transform.eulerAngles.y);        
        _startLocalScale = _transform.localScale;
        CharacterBoss.AddListDestructions(this);        
        useGUILayout = false;
    }

    private bool DataMapActive
    {
        set {
            Set(angle, x, z, value); 
        }
    }

    public static void Set(int angle, float x, float z, bool flag)
    {
        Vector3 v = new Vector3(x, 0, z);
        if (flag) {
            // A yaw of 0 is an edge between rows z and z-1. Cell (x,z) cannot go up, which the
            // movers treat as z-1, and cell (x,z-1) cannot go down.
            if (angle == 0) {
                // ContainsKey guards each Add because Dictionary.Add throws on a duplicate key,
                // which two fences on one edge would otherwise cause.
                if (!Map.instance.fence[(int)MoveTo.up].ContainsKey(v)) {
                    Map.instance.fence[(int)MoveTo.up].Add(v, flag);
                }
                if (!Map.instance.fence[(int)MoveTo.down].ContainsKey(new Vector3(v.x, 0, v.z - 1))) {
                    Map.instance.fence[(int)MoveTo.down].Add(new Vector3(v.x, 0, v.z - 1), flag);
                }
            }
            // A yaw of 90 is an edge between columns x and x-1, blocking right from (x,z) and left
            // from (x-1,z). Any other yaw writes nothing.
            if (angle == 90) {
                if (!Map.instance.fence[(int)MoveTo.right].ContainsKey(v)) {
                    Map.instance.fence[(int)MoveTo.right].Add(v, flag);
                }
                if (!Map.instance.fence[(int)MoveTo.left].ContainsKey(new Vector3(v.x - 1, 0, v.z))) {
                    Map.instance.fence[(int)MoveTo.left].Add(new Vector3(v.x - 1, 0, v.z), flag);
                }
            }
        } else {
            if (angle == 0) {
                if (Map.instance.fence[(int)MoveTo.up].ContainsKey(v)) {
                    Map.instance.fence[(int)MoveTo.up].Remove(v);
                }
                if (Map.instance.fence[(int)MoveTo.down].ContainsKey(new Vector3(v.x, 0, v.z - 1))) {
                    Map.instance.fence[(int)MoveTo.down].Remove(new Vector3(v.x, 0, v.z - 1));
                }
            }
            if (angle == 90) {
                if (Map.instance.fence[(int)MoveTo.right].ContainsKey(v)) {
                    Map.instance.fence[(int)MoveTo.right].Remove(v);
                }
                if (Map.instance.fence[(int)MoveTo.left].ContainsKey(new Vector3(v.x - 1, 0, v.z))) {
                    Map.instance.fence[(int)MoveTo.left].Remove(new Vector3(v.x - 1, 0, v.z));
                }
            }
        }
    }
    public static bool FenceIs(int x, int z, MoveTo to)
    {
        // Real fences are checked first, and hidden fences only when no real fence is found. Both
        // sets of dictionaries are indexed by the MoveTo value.
        bool fence = Map.instance.fence[(int)to].ContainsKey(new Vector3(x, 0, z));
        if (fence == false) {
            fence = Map.instance.hideFence[(int)to].ContainsKey(new Vector3(x, 0, z));
        }
        return fence;       
    }
    public static void HideFenceSet(int x, int z)
    {
        // Each entry sits in a neighbouring cell and points back at (x,z). The cell at z+1 cannot
        // go up into it, the one at z-1 cannot go down, and the cells at x+1 and x-1 likewise, so
        // nothing can enter the occupied cell from any side.
        if (!Map.instance.hideFence[(int)MoveTo.up].ContainsKey(new Vector3(x, 0, z + 1)))
        {
            Map.instance.hideFence[(int)MoveTo.up].Add(new Vector3(x, 0, z + 1), true);
        }
        if (!Map.instance.hideFence[(int)MoveTo.down].ContainsKey(new Vector3(x, 0, z - 1)))
        {
            Map.instance.hideFence[(int)MoveTo.down].Add(new Vector3(x, 0, z - 1), true);
        }
        if (!Map.instance.hideFence[(int)MoveTo.right].ContainsKey(new Vector3(x + 1, 0, z)))
        {
            Map.instance.hideFence[(int)MoveTo.right].Add(new Vector3(x + 1, 0, z), true);
        }
        if (!Map.instance.hideFence[(int)MoveTo.left].ContainsKey(new Vector3(x - 1, 0, z)))
        {
            Map.instance.hideFence[(int)MoveTo.left].Add(new Vector3(x - 1, 0, z), true);
        }
    }
    public static void HideFenceDel(int x, int z)
    {
        // Removes exactly the four entries that HideFenceSet adds for the same cell.
        if (Map.instance.hideFence[(int)MoveTo.up].ContainsKey(new Vector3(x, 0, z + 1)))
        {
            Map.instance.hideFence[(int)MoveTo.up].Remove(new Vector3(x, 0, z + 1));
        }
        if (Map.instance.hideFence[(int)MoveTo.down].ContainsKey(new Vector3(x, 0, z - 1)))
        {
            Map.instance.hideFence[(int)MoveTo.down].Remove(new Vector3(x, 0, z - 1));
        }
        if (Map.instance.hideFence[(int)MoveTo.right].ContainsKey(new Vector3(x + 1, 0, z)))
        {
            Map.instance.hideFence[(int)MoveTo.right].Remove(new Vector3(x + 1, 0, z));
        }
        if (Map.instance.hideFence[(int)MoveTo.left].ContainsKey(new Vector3(x - 1, 0, z)))
        {
            Map.instance.hideFence[(int)MoveTo.left].Remove(new Vector3(x - 1, 0, z));
        }
    }

    public static bool FenceIsTurn(Moving move)
    {
        int x = move.RetX;
        int z = move.RetZ;
        // zero stays the result when the mover's Direction is not one of the four, or when all
        // four sides are fenced. The method then returns false and leaves the mover unchanged.
        MoveTo to = MoveTo.zero;
        // Preference for each heading: straight on, then one side, then the other, then back the
        // way it came. Heading up tries right before left, and heading down tries left before
        // right.
        if (move.Direction == MoveTo.up) {
            if (FenceIs(x, z, MoveTo.up) == false) {
                to = MoveTo.up;
            } else if (FenceIs(x, z, MoveTo.right) == false) {
                to = MoveTo.right;
            } else if (FenceIs(x, z, MoveTo.left) == false) {
                to = MoveTo.left;
            } else if (FenceIs(x, z, MoveTo.down) == false) {
                to = MoveTo.down;
            }
        }
        if (move.Direction == MoveTo.right) {
            if (FenceIs(x, z, MoveTo.right) == false) {
                to = MoveTo.right;
            } else if (FenceIs(x, z, MoveTo.down) == false) {
                to = MoveTo.down;
            } else if (FenceIs(x, z, MoveTo.up) == false) {
                to = MoveTo.up;
            } else if (FenceIs(x, z, MoveTo.left) == false) {
                to = MoveTo.left;
            }
        }
        if (move.Direction == MoveTo.down) {
            if (FenceIs(x, z, MoveTo.down) == false) {
                to = MoveTo.down;
            } else if (FenceIs(x, z, MoveTo.left) == false) {
                to = MoveTo.left;
            } else if (FenceIs(x, z, MoveTo.right) == false) {
                to = MoveTo.right;
            } else if (FenceIs(x, z, MoveTo.up) == false) {
                to = MoveTo.up;
            }
        }
        if (move.Direction == MoveTo.left) {
            if (FenceIs(x, z, MoveTo.left) == false) {
                to = MoveTo.left;
            } else if (FenceIs(x, z, MoveTo.up) == false) {
                to = MoveTo.up;
            } else if (FenceIs(x, z, MoveTo.down) == false) {
                to = MoveTo.down;
            } else if (FenceIs(x, z, MoveTo.right) == false) {
                to = MoveTo.right;
            }            
        }

        if (to != MoveTo.zero) {
            move.Direction = to;
            // The target cell follows the grid steps used throughout: up is z-1, down z+1, right
            // x-1 and left x+1.
            if (to == MoveTo.up) {
                move.SetPositionGoTo(x, z - 1);
            }
            if (to == MoveTo.down) {
                move.SetPositionGoTo(x, z + 1);
            }
            if (to == MoveTo.right) {
                move.SetPositionGoTo(x - 1, z);
            }
            if (to == MoveTo.left) {
                move.SetPositionGoTo(x + 1, z);
            }
            return true;
        } else {
            return false;
        }
    }

    public GameObject Go
    {
        get { return gameObject; }        
    }
    public bool UnitActive
    {
        get
        {
            return _unitActive;
        }
        set
        {
            _unitActive = value;
            // Setting UnitActive writes or removes this fence's two map entries, so an inactive
            // fence does not block.
            DataMapActive = value;            
        }
    }
    public ShowFxTip GetFxTip
    {
        get { return ShowFxTip.ScaleOnlyX; }
    }
    public ShowFxLayer GetFxLayer
    {
        get { return ShowFxLayer.FloorFance; }
    }
    public bool Show
    {
        get { return _show; }
        set { 
            _show = value;
            renderer.enabled = value; 
        }
    }
    public bool NoRemoveShowList
    {
        get { return true; }
    }
    private Vector3 _startLocalScale;
    public Vector3 StartLocalScale
    {
        get { return _startLocalScale; }
    }

    public void Destruction()
    {
        DataMapActive = false;
        Destroy(gameObject);
    }
    public Transform TransformUnit
    {
        get { return _transform; }
    }
    public UnitTag TagUnit
    {
        get { return UnitTag.Fence; }
    }
}

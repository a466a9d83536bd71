/*
 * A floor tile on the grid, plus the static helpers for the floor map in Map, where a cell key
 * counts as floor for FloorTurn. Awake snaps the tile to whole-unit coordinates and records it in
 * floorMonoBeh, so RemevoeFloorObject can find and destroy it by cell. The floor entry itself is
 * written only when UnitActive becomes true, and it is cleared when UnitActive becomes false or on
 * Destruction. FloorTurn uses these entries to choose a mover's next direction.
 */
using UnityEngine;

public class MapFloor : MonoBehaviour, IBossDestructions, IUnit, IUnitMapShow {

    private Vector3 vector3;    
 
    private Transform _transform;
    private bool _unitActive;
    private bool _show;    

    void Awake()
    {
        _transform = transform;
        int _x, _z;
        Vector3 pos = _transform.position; 
        _x = Mathf.RoundToInt(pos.x);
        _z = Mathf.RoundToInt(_transform.position.z);
        vector3 = new Vector3(_x, 0, _z);
        _transform.position = vector3;
        // If two tiles share a cell, only the first to wake is registered here, but both write the
        // same floor entry.
        if (!Map.instance.floorMonoBeh.ContainsKey(vector3))
        {
            Map.instance.floorMonoBeh.Add(vector3, this);
        }
        _startLocalScale = _transform.localScale;
        CharacterBoss.AddListDestructions(this);        
        useGUILayout = false;
    }
    #region StaticFunc

    public static void RemevoeFloorObject(int x, int z)
    {
        if (Map.instance.floorMonoBeh.ContainsKey(new Vector3(x, 0, z))) 
        {
            // This destroys the GameObject and drops the lookup entry but does not touch the floor
            // dictionary.
            Destroy(Map.instance.floorMonoBeh[new Vector3(x, 0, z)].gameObject);
            Map.instance.floorMonoBeh.Remove(new Vector3(x, 0, z));
        }
    }

    #endregion StaticFunc

    private bool DataMapActive
    {
        set {
            Set(vector3, value);
        }
    }
    public static bool FloorIs(int x, int z)
    {
        return Map.instance.floor.ContainsKey(new Vector3(x, 0, z));
    }
    public static void Set(Vector3 v, bool flag)
    {
        // Add and Remove are guarded so repeated calls do not throw, since Dictionary.Add throws
        // on a duplicate key. Entries are not counted, so one false clears the cell whatever set
        // it.
        if (flag) {
            if (!Map.instance.floor.ContainsKey(v)) {
                Map.instance.floor.Add(v, flag);
            }
        } else {
            if (Map.instance.floor.ContainsKey(v)) {
                Map.instance.floor.Remove(v);
            }
        }
    }
    public static bool FloorTurn(Moving move)
    {
        int x = move.RetX;
        int z = move.RetZ;
        MoveTo to = MoveTo.zero;
        // Unlike FenceIsTurn, this tests the neighbouring cell itself. Heading up at (4,6), it
        // tries (4,5), then (3,6), then (5,6), then (4,7).
        if (move.Direction == MoveTo.up) {
            if (FloorIs(x, z - 1)) {
                to = MoveTo.up;
            } else if (FloorIs(x - 1, z)) {
                to = MoveTo.right;
            } else if (FloorIs(x + 1, z)) {
                to = MoveTo.left;
            } else if (FloorIs(x, z + 1)) {
                to = MoveTo.down;
            }
        }
        if (move.Direction == MoveTo.right) {
            if (FloorIs(x - 1, z)) {
                to = MoveTo.right;
            } else if (FloorIs(x, z + 1)) {
                to = MoveTo.down;
            } else if (FloorIs(x, z - 1)) {
                to = MoveTo.up;
            } else if (FloorIs(x + 1, z)) {
                to = MoveTo.left;
            }
        }
        if (move.Direction == MoveTo.down) {
            if (FloorIs(x, z + 1)) {
                to = MoveTo.down;
            } else if (FloorIs(x + 1, z)) {
                to = MoveTo.left;
            } else if (FloorIs(x - 1, z)) {
                to = MoveTo.right;
            } else if (FloorIs(x, z - 1)) {
                to = MoveTo.up;
            }
        }
        if (move.Direction == MoveTo.left) {
            if (FloorIs(x + 1, z)) {
                to = MoveTo.left;
            } else if (FloorIs(x, z - 1)) {
                to = MoveTo.up;
            } else if (FloorIs(x, z + 1)) {
                to = MoveTo.down;
            } else if (FloorIs(x - 1, z)) {
                to = MoveTo.right;
            }
        }

        // When a neighbour is found, the mover's direction and target cell are both set to it,
        // using the same up z-1, down z+1, right x-1 and left x+1 steps as the checks above. If no
        // neighbour has floor, the method returns false and changes nothing.
        if (to != MoveTo.zero) {
            move.Direction = to;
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
    public UnitTag TagUnit
    {
        get { return UnitTag.Floor; }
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
}

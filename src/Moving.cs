using UnityEngine;

/// <summary>
/// Walks the grid cell by cell at a steady pace; on each cell it reaches it hands itself to the unit
/// standing there, then picks its next cell by fences and floor.
/// </summary>
public class Moving : MonoBehaviour
{
    private const float SPEED = 1.5f;

    public MoveTo direction = MoveTo.up;

    protected Transform _transform;
    private Vector3 goTo;
    private bool walk;

    protected virtual void Awake()
    {
        _transform = transform;
        useGUILayout = false;
    }

    protected virtual void Update()
    {
        if (!walk) {
            Turn();
        }
        if (walk) {
            Walk();
        }
    }

    private void Turn()
    {
        // Straight on or round a fence; where that cell has no floor, toward a cell that has. With
        // no floor around, it waits where it is.
        if (MapFence.FenceIsTurn(this) && !MapFloor.FloorIs(Mathf.RoundToInt(goTo.x), Mathf.RoundToInt(goTo.z))) {
            if (!MapFloor.FloorTurn(this)) {
                walk = false;
            }
        }
    }

    private void Walk()
    {
        Vector3 pos = _transform.position;
        float step = SPEED * Time.deltaTime;
        if (GlobalBase.Distance(pos, goTo) > step) {
            _transform.position = pos + (goTo - pos).normalized * step;
            return;
        }
        _transform.position = goTo;
        walk = false;
        IUnit unit;
        if (Map.instance.data.TryGetValue(goTo, out unit) && unit is IUnitAction) {
            ((IUnitAction)unit).UnitAction(this);
        }
    }

    public int RetX
    {
        get { return Mathf.RoundToInt(_transform.position.x); }
    }
    public int RetZ
    {
        get { return Mathf.RoundToInt(_transform.position.z); }
    }
    public MoveTo Direction
    {
        get { return direction; }
        set { direction = value; }
    }

    public void SetPositionGoTo(int x, int z)
    {
        goTo = new Vector3(x, 0, z);
        walk = true;
    }
}

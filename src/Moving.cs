using UnityEngine;

/// <summary>
/// Walks the grid cell by cell at a steady pace; on each cell it reaches it hands itself to the unit
/// standing there, then picks its next cell by fences and floor. It starts no walk toward a cell that
/// has no floor or that a fence closes.
/// </summary>
public class Moving : MonoBehaviour
{
    private const float SPEED = 1.5f;
    // The turns after straight on, as MapFloor.FloorTurn orders them: right-hand, left, back.
    private static readonly int[] TURNS = { 1, 3, 2 };
    // The cell a step leads to, by MoveTo: up is z-1, right x-1, down z+1, left x+1.
    private static readonly int[] STEP_X = { 0, -1, 0, 1 };
    private static readonly int[] STEP_Z = { -1, 0, 1, 0 };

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
        // Straight on or round a fence; where that cell has no floor, toward a cell that has. Where
        // FloorTurn's pick is fenced, the first of the right-hand turn, the left and back that has
        // floor and no fence between. With none, it waits where it is, facing as before.
        if (MapFence.FenceIsTurn(this) && !walk) {
            MoveTo from = direction;
            if (MapFloor.FloorTurn(this) && !walk) {
                for (int i = 0; i < TURNS.Length && !walk; i++) {
                    direction = (MoveTo)(((int)from + TURNS[i]) % 4);
                    SetPositionGoTo(RetX + STEP_X[(int)direction], RetZ + STEP_Z[(int)direction]);
                }
            }
            if (!walk) {
                direction = from;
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
        // The walk starts only where the cell has floor and no fence closes the way to it.
        goTo = new Vector3(x, 0, z);
        walk = MapFloor.FloorIs(x, z) && !MapFence.FenceIs(RetX, RetZ, direction);
    }
}

using UnityEngine;

/// <summary>
/// A player's arrow: it puts itself on its cell at start.
/// </summary>
public class ArrowPlayer : MonoBehaviour, IUnit
{
    private Transform _transform;

    void Awake()
    {
        useGUILayout = false;
    }

    void Start()
    {
        _transform = transform;
        int x = Mathf.RoundToInt(_transform.position.x);
        int z = Mathf.RoundToInt(_transform.position.z);
        _transform.position = new Vector3(x, 0, z);
        Map.instance.AddData(x, z, this);
    }

    /// <summary>
    /// Takes an arrow off the cell, out of the map and destroyed, so another unit can stand there.
    /// </summary>
    public static void ArrowRemove(int x, int z)
    {
        IUnit unit;
        if (Map.instance.data.TryGetValue(new Vector3(x, 0, z), out unit) && unit is ArrowPlayer) {
            Map.instance.DelData(x, z);
            Destroy(((ArrowPlayer)unit).gameObject);
        }
    }

    public UnitTag TagUnit
    {
        get { return UnitTag.ArrowPlayer; }
    }
}

using UnityEngine;

/// <summary>
/// A fence on its cell edge, as MapFence places one, that energy groups open and close; open says
/// which it is at level start.
/// </summary>
public class FencePointOpen : MonoBehaviour
{
    public bool open;

    private int a;
    private int x;
    private int z;

    private Transform _transform;

    void Awake()
    {
        useGUILayout = false;
    }

    void Start()
    {
        _transform = transform;
        x = Mathf.RoundToInt(_transform.position.x);
        z = Mathf.RoundToInt(_transform.position.z);
        a = Mathf.RoundToInt(_transform.eulerAngles.y);
        if (open) {
            Open();
        } else {
            Close();
        }
    }

    public void Open()
    {
        MapFence.Set(a, x, z, false);
        renderer.enabled = false;
    }

    public void Close()
    {
        MapFence.Set(a, x, z, true);
        renderer.enabled = true;
    }
}

using UnityEngine;

/// <summary>
/// On the main camera: eases it to the zoom (its height) and place it is given; a shake jolts it.
/// </summary>
public class ControllerCamera : MonoBehaviour
{
    private const float SPEED = 2f;

    private static ControllerCamera thisLink;

    private Transform _transform;
    private Vector3 moveTo;

    void Awake()
    {
        thisLink = this;
        useGUILayout = false;
        _transform = transform;
        moveTo = _transform.position;
    }

    void Update()
    {
        _transform.position = Vector3.Lerp(_transform.position, moveTo, SPEED * Time.deltaTime);
    }

    public static float Zoom
    {
        set { thisLink.moveTo.y = value; }
    }

    public static void Move(float x, float z)
    {
        thisLink.moveTo.x = x;
        thisLink.moveTo.z = z;
    }

    public static void Shaking(Camera camera, float force)
    {
        float f = force * Time.deltaTime;
        camera.transform.position += new Vector3(Random.Range(-f, f), 0, Random.Range(-f, f));
    }
}

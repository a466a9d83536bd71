using UnityEngine;

/// <summary>
/// Stops the game's time while a panel is up; deltaTime is the frame's time that still runs then.
/// </summary>
public class ControllerGamePause : MonoBehaviour
{
    public static float deltaTime;

    private float lastTime;

    void Awake()
    {
        useGUILayout = false;
        lastTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        deltaTime = Time.realtimeSinceStartup - lastTime;
        lastTime = Time.realtimeSinceStartup;
    }

    public static bool Pause
    {
        set { Time.timeScale = value ? 0 : 1; }
    }
}

using UnityEngine;

/// <summary>
/// The level's time, set in the scene: it counts down while the game runs, and at zero the time is
/// over.
/// </summary>
public class ControllerTime : MonoBehaviour
{
    private static ControllerTime thisLink;

    public float levelTime = 120;

    void Awake()
    {
        thisLink = this;
        useGUILayout = false;
    }

    void Update()
    {
        if (levelTime > 0) {
            levelTime -= Time.deltaTime;
            if (levelTime <= 0) {
                PanelTimeOver.Add();
            }
        }
    }

    /// <summary>
    /// One second off the level's time, down to zero; that ends no level.
    /// </summary>
    public static void DecSecond()
    {
        thisLink.levelTime = Mathf.Max(0, thisLink.levelTime - 1);
    }
}

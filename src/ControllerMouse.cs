using UnityEngine;

/// <summary>
/// Delivers a press of the left button to the panel button under the mouse.
/// </summary>
public class ControllerMouse : MonoBehaviour
{
    void Awake()
    {
        useGUILayout = false;
    }

    void Update()
    {
        RaycastHit hit;
        if (ClickLeft && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
            PanelButton button = hit.collider.GetComponent<PanelButton>();
            if (button != null) {
                button.OnTouchDown();
            }
        }
    }

    /// <summary>
    /// True in the frame the left button goes down.
    /// </summary>
    public static bool ClickLeft
    {
        get { return Input.GetMouseButtonDown(0); }
    }
}

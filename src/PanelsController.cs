using UnityEngine;

/// <summary>
/// Shows the level's panels: the pause menu when Escape (a phone's back key) is pressed during
/// play, and the level completed panel.
/// </summary>
public class PanelsController : MonoBehaviour
{
    public static PanelsController linkGo;

    private Panel panelLevelMenu;

    void Awake()
    {
        linkGo = this;
        useGUILayout = false;
    }

    void Update()
    {
        // The menu closes itself on Escape, so none opens while it is still up or the game paused.
        if (Input.GetKeyDown(KeyCode.Escape) && Time.timeScale > 0 && panelLevelMenu == null) {
            panelLevelMenu = PanelLevelMenu.Add();
        }
    }

    public void ShowPanelLevelCompleted()
    {
        PanelLevelCompleted.Add();
    }
}

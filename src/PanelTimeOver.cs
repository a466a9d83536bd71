/*
 * A failure panel with restart and level-select buttons. Start pauses the game, sets the black
 * overlay to 0.25 and plays the game-over music. Add loads the panel's prefab under the camera.
 */
using UnityEngine;


public class PanelTimeOver : PanelInGame {

	protected override void Start() {
		
		base.Start();
		
		listButtoms[0].Click_Buttom += ClickButtomRestartLevel;
		listButtoms[1].Click_Buttom += ClickButtomSelectLevel;
		
		ControllerGamePause.Pause = true;
		
		PanelBlackBack.SetAlpha = 0.25f;
		
		// Звук провала
		Music.PlayReplace(MusicList.GameOver);
    }

    public static Panel Add()
    {
		return Panel.LoadPanel("Prefabs/GUI/Panels/PanelTimeOver");
	}
}

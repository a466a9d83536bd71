/*
 * Button handlers shared by the in-game panels. Restart and return-to-level block every button
 * before acting. Return-to-level also unpauses the game, fades the black overlay to 0 and slides
 * the panel out.
 */
using UnityEngine;

public class PanelInGame : Panel {
	
	protected virtual void ClickButtomRestartLevel(object obj)
    {
		this.BlockedAllButtom = true;
		
		ControllerScenes.LevelRestart();
    }
	
	protected virtual void ClickButtomSelectLevel(object obj)
	{
		ControllerScenes.LevelLoad(Scenes.SelectLevel, true, true);
	}
	
	protected virtual void ClickButtomSettings(object obj)
	{
        ((ButtonAudioOnOff)obj).Click();
	}
	
	protected virtual void ClickButtomBackToLevel(object obj)
	{
		this.BlockedAllButtom = true;
        ControllerGamePause.Pause = false;
		
		PanelBlackBack.SetAlpha = 0;
		
		this.Hide();
	}	
}

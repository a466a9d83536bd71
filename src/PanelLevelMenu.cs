/*
 * The pause menu panel. It binds the three buttons, pauses the game and dims the background to
 * 0.25 unless the overlay already reads 0.25. Escape acts as the back button once the panel is
 * within 0.05 of its target Y.
 */
using UnityEngine;


public class PanelLevelMenu : PanelInGame {
	
	protected override void Start() 
	{
		base.Start();
		
		listButtoms[0].Click_Buttom += ClickButtomSelectLevel;
		listButtoms[1].Click_Buttom += ClickButtomSettings;
		listButtoms[2].Click_Buttom += ClickButtomBackToLevel;
						
		ControllerGamePause.Pause = true;
		
		if(PanelBlackBack.SetAlpha != 0.25f)
		{
			PanelBlackBack.SetAlpha = 0.25f;
		}
	}
	
	protected override void Update() 
	{
		base.Update();
		
		if(Input.GetKeyDown(KeyCode.Escape) && GetPanelMoveY < 0.05f)
		{
			this.ClickButtomBackToLevel(null);
		}
	}

    public static Panel Add()
    {
        return Panel.LoadPanel("Prefabs/GUI/Panels/PanelLevelMenu");
    }
}

/*
 * The level-complete panel. Start pauses the game, dims the background and plays the win music. It
 * then computes 1 to 3 stars from the saved-sheep and energy percentages, stores any improvement,
 * opens the next level and fills in the boss counter. In each Update the stars drop in one by one,
 * the shown score counts up, and the panel shakes along Z as each star lands.
 */
using UnityEngine;


public class PanelLevelCompleted : PanelInGame {
	
	public My3DGuiNumber nomber;
	
	public My3DGuiLineNumbers scoreLine;
	
	public My3DGuiLineNumbers statSheep;
	public My3DGuiLineNumbers statEnergy;
	
	public Transform statEnergyPanel;
	public Transform statSheepPanel;
	
	public My3DGuiLineNumbers bossStateTic;
	public My3DGuiLineNumbers bossStateTo;
	
	public Transform bossStateElement;
	
	private float ratingSowRatingTime;
	
	private int ratingShowRating;	
	private int ratingHowMuchRating;
    
	private int bossState;
	
	public Transform[] LevelRating = new Transform[3];
	
	private float[] positionToZ = new float[3];
	private bool[] levelRatingShow = new bool[3];
	
	private bool shaking;	
	private bool bossStateActive;
	
	private float shakingTo;
	private float shakingZ;
	
	private float ScoreAddSlow;
	
	private float ratingStartStatic = 0.8f;
	
	protected override void Start() 
	{		
		base.Start();
		
		nomber.SetNumber(Scenes.GetTextNomberLevel);
				
		listButtoms[0].Click_Buttom += ClickButtomSelectLevel;
		listButtoms[1].Click_Buttom += ClickButtomRestartLevel;
		listButtoms[2].Click_Buttom += ButtomNextLevel;
				
		ControllerGamePause.Pause = true;
		
		PanelBlackBack.SetAlpha = 0.25f;
		
		// Звук победы...
		Music.PlayReplace(MusicList.Win);
		
		shakingZ = _transform.localPosition.z;
		
		// StaticUpdate must run before the star-saving code below, because it sets
		// ratingHowMuchRating.
		StaticUpdate();
		
		// Зввезды...
        int lvl = Scenes.GetNomberLevel();
        int pack = SelectLevel.GetNomberPack(lvl);

        int lastStar = Profile.GetStarInLevel(lvl, pack);

        // Only an improvement is saved. If 1 star is stored and 3 are earned, both the pack total
        // and the player total grow by 2.
        if (lastStar < ratingHowMuchRating)
        {
            Profile.SetStarInPack(lvl, ratingHowMuchRating, pack);

            int AS = Profile.GetAmountStarsInPack(lvl, pack);
            Profile.SetAmountStarsInPack(lvl, AS + (ratingHowMuchRating - lastStar), pack);

            Profile.StarsAmountPlayer += ratingHowMuchRating - lastStar;
        }

        // Открыл доступ к следующему уровню...
        Profile.SetLevelOpenInPack(lvl + 1, true, pack);

        // БОСС
        BossState(lvl, pack);
    }
	
	private void BossState(int level, int pack)
	{
		bossStateActive = true;
		
        // The counter starts at the pack total minus the stars earned here. Each star that lands
        // adds one back, so the counter ends at the pack total.
        bossState = Profile.GetAmountStarsInPack(level, pack) - ratingHowMuchRating;
		bossStateTic.SetNumber(bossState);
		
        level = SelectLevel.LastLevel(pack);

        int lastLevel = 0;
		
		// The checks run from highest to lowest, so the smallest threshold above the last level
		// wins. A last level of 25 gives 40, 10 gives 20, and 61 or more leaves 0.
		if(level < 61) { lastLevel = 61; }
		if(level < 40) { lastLevel = 40; }
		if(level < 20) { lastLevel = 20; }
		
        bossStateTo.SetNumber(SelectLevel.GetLevelCost(lastLevel));
		
		// At exactly 61 both counters are cleared, their element is hidden, and landing stars no
		// longer increment the counter.
		if(level == 61)
		{
			bossStateActive = false;
			
			bossStateTic.Reset();
			bossStateTo.Reset();
			
			bossStateElement.renderer.enabled = false;
		}
	}
	
	private void StaticUpdate()
	{
		int i;
		
		for(i = 0; i < 3; i++)		
		{
			positionToZ[i] = LevelRating[i].localPosition.z;
			// Each star is pushed 5 units back along Z, and ShowingLevelRating later slides it to
			// its saved Z.
			LevelRating[i].localPosition -= new Vector3(0, 0, 5);
		}
		
		ratingHowMuchRating = 1;
		
		bool countLifes = false;
		
		// Кол-во спасённых овец
		int a = Mathf.RoundToInt((float)GlobalBase.instance.SheepCountFinishh / (float)GlobalBase.instance.SheepsCount * 100);
		
		// Ускоренные овечки 
		int b = 100; 
		if(GlobalBase.instance.EnergyPointsAmount > 0) 
		{ 
			// Кол-во собранных ускоренных овечек 
			b = Mathf.RoundToInt((float)GlobalBase.instance.EnergyPointsAmountTake / (float)GlobalBase.instance.EnergyPointsAmount * 100);
			countLifes = true;
		}
			
		// c is the sum of the two percentages: 150 or more gives 2 stars, and exactly 200 gives 3.
		// With no energy points, b counts as 100, so saving every sheep earns 3 stars.
		int c = a + b;
				
		if(c >= 150)
			ratingHowMuchRating = 2;
		if(c == 200)
			ratingHowMuchRating = 3;
		
		statSheep.SetNumber(a);
			
		if(countLifes)
		{
			statEnergy.SetNumber(b);
		}
		else
		{
			statEnergyPanel.renderer.enabled = false;
			// With no energy points, the energy block is hidden and the sheep block moves to local
			// X 0, Y 0.
			statSheepPanel.localPosition = new Vector3(0, 0, statSheepPanel.localPosition.z);
		}
	}
	
	protected override void Update() 
	{
		base.Update();
		
		if(ratingStartStatic > 0)
		{
			ratingStartStatic -= ControllerGamePause.deltaTime;
		}
		
		if(ratingStartStatic <= 0 && ratingShowRating < ratingHowMuchRating)
		{
			ratingSowRatingTime += ControllerGamePause.deltaTime;
			
			// After the initial 0.8 s wait, one star is flagged every 0.5 s until the earned count
			// is reached.
			if(ratingSowRatingTime >= 0.5f)
			{
				ratingSowRatingTime = 0;
				levelRatingShow[ratingShowRating++] = true;
			}
	   	}
	
		ShowingLevelRating();
		
		Scores();
		
		DoShaking();
	}
	
	private void Scores()
	{
		if(GetPanelMoveY < 0.5f && ControllerScores.Scores != Mathf.RoundToInt(ScoreAddSlow))
		{
			// The score display waits until the panel is within 0.5 of its target Y. Lerp by
			// 4*deltaTime then closes a share of the gap each frame, fast at first and slower near
			// the end, until the rounded value matches the total.
			ScoreAddSlow = Mathf.Lerp(ScoreAddSlow, ControllerScores.Scores, ControllerGamePause.deltaTime * 4);
			
			scoreLine.SetNumber(Mathf.RoundToInt(ScoreAddSlow));
			
			ControllerTime.DecSecond();
		}
	}
	
	private void DoShaking()
	{
		if(shaking)
		{
			shakingTo -= 5.0f*ControllerGamePause.deltaTime;
			
			if(shakingTo < 0) 
			{ 
				shakingTo = 0; 
				shaking = false;
			}
			
			_transform.localPosition = new Vector3(_transform.localPosition.x, _transform.localPosition.y, shakingZ + shakingTo);
		}
	}
	
	private bool Shaking
	{
		set 
		{
			// Each landing restarts the shake at 0.5 on Z. DoShaking decays it at 5 per second
			// back to the stored Z, which takes about 0.1 s.
			shakingTo = 0.5f;
			shaking = true;
		}
	}
	
	private void ShowingLevelRating()
	{
		for(int i = 0; i < 3; i++)
		{
			if(levelRatingShow[i])
			{
				Vector3 vec3 = LevelRating[i].localPosition;
				
				if(vec3.z < positionToZ[i])
				{
					if(!LevelRating[i].renderer.enabled)
					{
						LevelRating[i].renderer.enabled = true;
					}
					
					// Stars move at 30 units per second, so the 5-unit offset takes about 0.17 s.
					// On overshoot the star is clamped to its saved Z, which makes the landing
					// effects fire once.
					LevelRating[i].localPosition += new Vector3(0, 0, 30.0f*ControllerGamePause.deltaTime);	
					
					Vector3 vec3Level = LevelRating[i].localPosition;
					
					if(vec3Level.z > positionToZ[i])
					{
						// Прибавляем к бллу живой, если он в наличии...
						if(bossStateActive)
						{
							bossStateTic.SetNumber(++bossState);
						}
						
						Sound.Play(ControllerAudio.thisLink.clipRating, 0.0f);
						
						Shaking = true;
						
						LevelRating[i].localPosition = new Vector3(LevelRating[i].localPosition.x, LevelRating[i].localPosition.y, positionToZ[i]);
					}
				}
			}
		}
	}
	
	private void ButtomNextLevel(object obj)
	{
		ControllerScenes.LevelNext();
	}

    public static Panel Add()
    {
        return Panel.LoadPanel("Prefabs/GUI/Panels/PanelLevelCompleted");
    }
}

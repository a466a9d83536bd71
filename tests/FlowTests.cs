/*
 * Drives the end of a level: the level completed panel with its star saving, boss counter, score
 * count-up and buttons, then the pause menu and the sheep lost and time over panels. Most tests go
 * through Win, which loads a one-tile level and lets it run a second. It then overwrites the
 * GlobalBase counters and runs the profile setup, and only after that shows the panel, so the
 * panel saves from those values. Each Board.Load clears PlayerPrefs, so stars and open levels
 * start from nothing unless the setup writes them.
 */
using UnityEngine;
using Xunit;

public class FlowTests
{
    // Level1 with 4 sheep, the counters and profile set, then the level completed panel as the exit shows it.
    static PanelLevelCompleted Win(int finished, int taken, int energy, System.Action profile = null, string level = null)
    {
        Board.Load(block => Scene.Unit<MapFloor>(block, 0, 0));
        // A load under another name keeps the loader Board.Load set, so the named level gets the
        // same one-tile map.
        if (level != null) {
            ControllerScenes.LevelLoad(level, false, false);
        }
        Board.Run(1);
        GlobalBase g = GlobalBase.instance;
        // These replace whatever the level counted in its first second, so the panel rates only
        // these numbers.
        g.SheepsCount = 4;
        g.SheepCountFinishh = finished;
        g.EnergyPointsAmountTake = taken;
        g.EnergyPointsAmount = energy;
        profile?.Invoke();
        PanelsController.linkGo.ShowPanelLevelCompleted();
        // One frame lets the panel start before it is looked up.
        Board.Run(Board.FRAME);
        return Board.Find<PanelLevelCompleted>();
    }

    static void Escape()
    {
        Host.SetInput(Vector3.zero, false, false, KeyCode.Escape);
        Host.Frame(Board.FRAME);
    }

    [Fact]
    public void LevelCompletedSavesStarsOpensNextCountsBossAndScore()
    {
        PanelLevelCompleted panel = Win(3, 3, 4, () => {
            Profile.SetAmountStarsInPack(1, 5, 1);
            ControllerScores.AddScores(ControllerScores.HowMuch.SheepFinish, Vector3.zero);
            ControllerScores.AddScores(ControllerScores.HowMuch.FinishPoint, Vector3.zero);
        });
        Assert.Same(panel.transform.parent, Camera.main.transform);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(2, Profile.GetStarInLevel(1, 1));
        // The pack's 5 stars plus the 2 earned; the player's total starts from 0 because the prefs
        // were cleared.
        Assert.Equal(7, Profile.GetAmountStarsInPack(1, 1));
        Assert.Equal(2, Profile.StarsAmountPlayer);
        Assert.True(Profile.GetLevelOpenInPack(2, 1));
        Assert.Equal(SelectLevel.GetLevelCost(20).ToString(), Board.Read(panel.bossStateTo));
        // The boss counter starts at the pack's old 5 and counts up to 7 within two more seconds.
        Assert.Equal("5", Board.Read(panel.bossStateTic));
        // SheepFinish and FinishPoint add up to 110, and the score line counts up to that.
        Assert.True(Board.RunUntil(() => Board.Read(panel.scoreLine) == "110", 5));
        Assert.Equal(110, ControllerScores.Scores);
        Assert.InRange(Board.Find<ControllerTime>().levelTime, 0, 110);
        Board.Run(2);
        Assert.Equal("7", Board.Read(panel.bossStateTic));
        // Two stars: the second rating star is lit and the third is not.
        Assert.True(panel.LevelRating[1].renderer.enabled);
        Assert.False(panel.LevelRating[2].renderer.enabled);
    }

    [Fact]
    public void StarsNeed150ForTwoAnd200ForThree()
    {
        // sheep finished of 4, energy taken, energy in all (0: none, counts as 100), stars
        int[,] cases = { { 2, 99, 100, 1 }, { 3, 3, 4, 2 }, { 4, 99, 100, 2 }, { 2, 0, 0, 2 }, { 4, 0, 0, 3 } };
        // The rating is 100 × finished / 4 plus 100 × taken / energy. For example, 2 of 4 with 99
        // of 100 gives 50 + 99 = 149, one star; 3 of 4 with 3 of 4 gives 150, two; 4 of 4 with no
        // energy gives 200, three. Each Win clears the prefs, so a better earlier star never hides
        // a later case.
        for (int i = 0; i < cases.GetLength(0); i++) {
            Win(cases[i, 0], cases[i, 1], cases[i, 2]);
            Assert.Equal(cases[i, 3], Profile.GetStarInLevel(1, 1));
        }
    }

    [Fact]
    public void WorseResultIsNotSavedAndBetterAddsOnlyTheDifference()
    {
        System.Action<int> before = stars => {
            Profile.SetStarInPack(1, stars, 1);
            Profile.SetAmountStarsInPack(1, 5, 1);
            Profile.StarsAmountPlayer = 9;
        };
        // 2 of 4 with none of 4 rates 50, under the 3 stars stored, so the level, pack and player
        // totals stay as set.
        Win(2, 0, 4, () => before(3));
        Assert.Equal(3, Profile.GetStarInLevel(1, 1));
        Assert.Equal(5, Profile.GetAmountStarsInPack(1, 1));
        Assert.Equal(9, Profile.StarsAmountPlayer);
        // 4 of 4 with all energy rates 3 against a stored 1, so only the 2 gained go to the pack
        // (5 to 7) and to the player (9 to 11).
        Win(4, 4, 4, () => before(1));
        Assert.Equal(3, Profile.GetStarInLevel(1, 1));
        Assert.Equal(7, Profile.GetAmountStarsInPack(1, 1));
        Assert.Equal(11, Profile.StarsAmountPlayer);
    }

    [Fact]
    public void BossTargetIsTheNextBossAfterTheLastOpenLevel()
    {
        // With level 20 open the target moves on to level 40; from Level41 it is level 61.
        PanelLevelCompleted panel = Win(4, 0, 0, () => Profile.SetLevelOpenInPack(20, true, 1));
        Assert.Equal(SelectLevel.GetLevelCost(40).ToString(), Board.Read(panel.bossStateTo));
        panel = Win(4, 0, 0, null, "Level41");
        Assert.Equal(SelectLevel.GetLevelCost(61).ToString(), Board.Read(panel.bossStateTo));
        // the last boss open: no target, the counter hidden and not counting
        panel = Win(4, 0, 0, () => Profile.SetLevelOpenInPack(61, true, 3), "Level41");
        Board.Run(2);
        Assert.Equal("", Board.Read(panel.bossStateTo) + Board.Read(panel.bossStateTic));
        Assert.False(panel.bossStateElement.renderer.enabled);
    }

    [Fact]
    public void LevelCompletedButtonsLoadSelectRestartAndNext()
    {
        string[] loads = { Scenes.SelectLevel, "Level1", "Level2" };
        for (int i = 0; i < 3; i++) {
            PanelLevelCompleted panel = Win(4, 0, 0, () =>
                ControllerScores.AddScores(ControllerScores.HowMuch.SheepFinish, Vector3.zero));
            Board.Run(1.5f);
            Assert.NotEmpty(Map.instance.floor);
            // Buttons 0, 1 and 2 load level select, Level1 again and Level2. Each one restores the
            // time scale, zeroes the score and empties the map's floor.
            Board.Press(panel.listButtoms[i]);
            Assert.Equal(loads[i], Application.loadedLevelName);
            Assert.Equal(1, Time.timeScale);
            Assert.Equal(0, ControllerScores.Scores);
            Assert.Empty(Map.instance.floor);
        }
    }

    [Fact]
    public void PauseMenuPausesTogglesSoundClosesAndSelectsLevel()
    {
        Board.Load(block => { });
        Board.Run(0.1f);
        Escape();
        Board.Run(1.5f);
        PanelLevelMenu menu = Board.Find<PanelLevelMenu>();
        Assert.Equal(0, Time.timeScale);
        // Button 1 toggles the sound, to volume 0 and back to 1; button 2 closes the menu and
        // restarts time.
        Board.Press(menu.listButtoms[1]);
        Assert.Equal(0, AudioListener.volume);
        Board.Press(menu.listButtoms[1]);
        Assert.Equal(1, AudioListener.volume);
        Board.Press(menu.listButtoms[2]);
        Assert.Equal(1, Time.timeScale);
        // Escape while the menu is closing adds no second menu.
        Escape();
        Assert.Single(Object.FindObjectsOfType<PanelLevelMenu>());
        Assert.True(Board.RunUntil(() => Board.Find<PanelLevelMenu>() == null, 3));

        Escape();
        Board.Run(1.5f);
        // Escape on an open menu closes it as the close button does.
        Escape();
        Assert.Equal(1, Time.timeScale);
        Assert.True(Board.RunUntil(() => Board.Find<PanelLevelMenu>() == null, 3));

        Escape();
        Board.Run(1.5f);
        Board.Press(Board.Find<PanelLevelMenu>().listButtoms[0]);
        Assert.Equal(Scenes.SelectLevel, Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SheepLostAndTimeOverPauseDimPlayFailMusicAndLoad()
    {
        for (int i = 0; i < 2; i++) {
            CharacterSheep sheep = null;
            // Pass 0 gives 120 s and loses the only sheep; pass 1 gives 0.5 s, so time runs out.
            Board.Load(block => sheep = Scene.Sheep(0, 0, MoveTo.up), i == 0 ? 120 : 0.5f);
            Board.Run(0.1f);
            Assert.Contains(Object.FindObjectsOfType<Music>(), m => m.track == MusicList.LevelMusic1 && m.GetComponent<AudioSource>().isPlaying);
            if (i == 0) {
                sheep.RemoveCharacter();
            }
            Board.Run(1.5f);
            PanelInGame panel = i == 0 ? Board.Find<PanelSheepsOver>() : Board.Find<PanelTimeOver>();
            // Both panels pause the game, dim the back to 0.25 and leave only the game over track
            // playing.
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(0.25f, PanelBlackBack.SetAlpha);
            AudioSource fail = null;
            foreach (Music m in Object.FindObjectsOfType<Music>()) {
                Assert.Equal(m.track == MusicList.GameOver, m.GetComponent<AudioSource>().isPlaying);
                fail = m.track == MusicList.GameOver ? m.GetComponent<AudioSource>() : fail;
            }
            // Button 0 of sheeps over reloads Level1; button 1 of time over goes to level select.
            Board.Press(panel.listButtoms[i]);
            Assert.Equal(i == 0 ? "Level1" : Scenes.SelectLevel, Application.loadedLevelName);
            // only the way to the level select stops the music
            Assert.Equal(i == 0, fail.isPlaying);
            Assert.Equal(1, Time.timeScale);
        }
    }
}

// The start: does the host's part for one small level. It builds Level1 in the engine stand-in, runs
// its frames until the level completed panel shows, lets the stars and the score count up, presses
// the panel's next-level button with the mouse as a player would, and prints what the level did.
using Console = System.Console;
using UnityEngine;

const float FRAME = 1 / 30f;

Host.Loader = name => {
    if (name == "Level1") {
        Scene.Level1();
    } else {
        Scene.Controllers(120);
    }
};
Scene.Prefabs();
Application.LoadLevel("Level1");

float seconds = 0;
while (Object.FindObjectsOfType<PanelLevelCompleted>().Length == 0 && seconds < 60) {
    Host.Frame(FRAME);
    seconds += FRAME;
}
PanelLevelCompleted panel = Object.FindObjectsOfType<PanelLevelCompleted>()[0];
for (int i = 0; i < 150; i++) {
    Host.Frame(FRAME);
}
GlobalBase level = GlobalBase.instance;
Console.WriteLine($"{Application.loadedLevelName} completed after {seconds:0.0} s of play");
Console.WriteLine($"sheep finished: {level.SheepCountFinishh} of {level.SheepsCount}, lost: {level.SheepCountRemove}");
Console.WriteLine($"energy taken: {level.EnergyPointsAmountTake} of {level.EnergyPointsAmount}");
Console.WriteLine($"score: {ControllerScores.Scores}");
Console.WriteLine($"stars saved: {Profile.GetStarInLevel(1, SelectLevel.GetNomberPack(1))}, stars of the player: {Profile.StarsAmountPlayer}");

Vector3 next = Camera.main.WorldToScreenPoint(panel.listButtoms[2].transform.position);
Host.SetInput(next, true, false);
Host.Frame(FRAME);
Console.WriteLine($"next-level button pressed at ({next.x:0}, {next.y:0}); scene loaded next: {Application.loadedLevelName}");

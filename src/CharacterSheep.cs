using UnityEngine;

/// <summary>
/// A sheep: counts itself into the level; one that is lost is counted, and the last one to go ends
/// the level.
/// </summary>
public class CharacterSheep : Character
{
    private bool sit;

    void Start()
    {
        GlobalBase.instance.SheepsCount++;
    }

    protected override void Update()
    {
        if (!sit) {
            base.Update();
        }
    }

    /// <summary>
    /// A sheep sitting on a floor switch stays there; false lets it walk on.
    /// </summary>
    public bool Sit
    {
        set { sit = value; }
    }

    public override bool RemoveCharacter()
    {
        if (!base.RemoveCharacter()) {
            return false;
        }
        GlobalBase g = GlobalBase.instance;
        if (g.sheepInFinish) {
            // The exit took it: not a loss.
            g.sheepInFinish = false;
        } else {
            g.SheepCountRemove++;
            if (g.SheepCountFinishh + g.SheepCountRemove == g.SheepsCount) {
                if (g.SheepCountFinishh == 0) {
                    PanelSheepsOver.Add();
                } else {
                    PanelsController.linkGo.ShowPanelLevelCompleted();
                }
            }
        }
        return true;
    }
}

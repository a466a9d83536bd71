using UnityEngine;

/// <summary>
/// The level's counters: energy points in all and taken, sheep in all, finished and lost.
/// </summary>
public class GlobalBase : MonoBehaviour
{
    public static GlobalBase instance;

    public int EnergyPointsAmount;
    public int EnergyPointsAmountTake;
    public int SheepsCount;
    public int SheepCountFinishh;
    public int SheepCountRemove;
    // Set by the exit just before it removes a sheep, so that removal is not counted as a loss.
    public bool sheepInFinish;

    void Awake()
    {
        instance = this;
        useGUILayout = false;
    }

    public static float Distance(float a, float b)
    {
        return Mathf.Abs(a - b);
    }

    public static float Distance(Vector3 a, Vector3 b)
    {
        return Vector3.Distance(a, b);
    }
}

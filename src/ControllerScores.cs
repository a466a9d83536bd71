using UnityEngine;

/// <summary>
/// The level's score; each thing scored is worth the points of its HowMuch value.
/// </summary>
public static class ControllerScores
{
    public enum HowMuch { FinishPoint = 10, SheepFinish = 100 }

    private static int scores;

    public static int Scores
    {
        get { return scores; }
    }

    /// <summary>
    /// Adds the points and shows them where they were scored.
    /// </summary>
    public static void AddScores(HowMuch howMuch, Vector3 position)
    {
        scores += (int)howMuch;
        Nomber3D.Add(position, (int)howMuch);
    }

    public static void Reset()
    {
        scores = 0;
    }
}

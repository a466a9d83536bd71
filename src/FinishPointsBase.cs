/*
 * Sequences the child FinishPoints groups by their integer names. Each frame, while the shared
 * flag is set, it arms the group whose name matches startNumberPoint. Once that number passes the
 * highest name, it plays the all-collected sound. FinishPoints advances the number each time a
 * group finishes.
 */
using UnityEngine;

public class FinishPointsBase : MonoBehaviour 
{
    public TeleportExitLevel teleport;
    public bool hideTeleportOnStart;

    private FinishPoints[] listFinishPoints;
    public static int startNumberPoint;
    public static bool searchToShowPoint;

    private int countFinishPoints;

    void Awake()
    {
        useGUILayout = false;
    }

    void Start()
    {
        listFinishPoints = GetComponentsInChildren<FinishPoints>();
        foreach (FinishPoints item in listFinishPoints)
        {          
            // Every child group must be named with an integer, or int.Parse throws.
            // countFinishPoints keeps the highest name, so names 0, 1 and 2 give 2.
            int val = int.Parse(item.name);
            if (val > countFinishPoints) {
                countFinishPoints = val;
            }
            foreach (TeleportExitLevel item2 in item.shoeExitTeleorts)
            {
                item2.Show = false;
            }
        }
        searchToShowPoint = true;
        startNumberPoint = 0;
        if (!hideTeleportOnStart && (listFinishPoints.Length == 0))
        {
            teleport.Show = true;
        }
        else
        {
            teleport.Show = false;
        }
    }

    void Update()
    {
        ShowPoint();
    }

    private void ShowPoint()
    {
        if (searchToShowPoint) {
            // With groups 0 to 2, the number reaching 3 ends the sequence. AllComlite clears the
            // flag, so its sound plays once.
            if (startNumberPoint <= countFinishPoints) {
                foreach (FinishPoints item in listFinishPoints) {
                    if (int.Parse(item.name) == startNumberPoint) {
                        item.AddPoint();
                        searchToShowPoint = false;
                    }
                }
            } else {
                AllComlite();
            }
        }
    }

    private void AllComlite()
    {
        Sound.Play(ControllerAudio.thisLink.allEnergy);
        searchToShowPoint = false;
    }
}

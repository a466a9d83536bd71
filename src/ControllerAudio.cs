using UnityEngine;

/// <summary>
/// The game's sound effects, set in the scene.
/// </summary>
public class ControllerAudio : MonoBehaviour
{
    public static ControllerAudio thisLink;

    public AudioClip clipEnergy;
    public AudioClip allEnergy;
    public AudioClip clipFloorFall;
    public AudioClip clipLaserFire;
    public AudioClip clipMineOn;
    public AudioClip MineExplorer;
    public AudioClip clipClickButton;
    public AudioClip clipRating;
    public AudioClip clipTeleportExit;
    public AudioClip clipTeleportIn;
    public AudioClip clipFinishShow;
    public AudioClip clipFinishExp;
    public AudioClip clipFloorSwitch;
    // One of each array sounds, at random.
    public AudioClip[] clipsSheepCry;
    public AudioClip[] clipsSheepFun;

    void Awake()
    {
        thisLink = this;
        useGUILayout = false;
    }
}

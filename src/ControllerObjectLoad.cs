using UnityEngine;

/// <summary>
/// The prefabs the game instantiates: digits and the sheep's end set in the scene, the effects
/// loaded from Resources.
/// </summary>
public class ControllerObjectLoad : MonoBehaviour
{
    public static ControllerObjectLoad thisLink;

    public static GameObject Plasma1;
    public static GameObject Plasma2;
    public static GameObject LaserFire;
    public static GameObject Laser;
    public static GameObject LaserExplore;
    public static GameObject TeleportIn;
    public static GameObject MineExp;
    public static GameObject Nomber3D;

    // The digit prefabs 0 to 9.
    public GameObject[] Numbers;
    public GameObject FXParticleSheepDead;

    void Awake()
    {
        thisLink = this;
        useGUILayout = false;
        Plasma1 = Load("FX/Plasma1");
        Plasma2 = Load("FX/Plasma2");
        LaserFire = Load("FX/LaserFire");
        Laser = Load("FX/Laser");
        LaserExplore = Load("FX/LaserExplore");
        TeleportIn = Load("FX/TeleportIn");
        MineExp = Load("FX/MineExp");
        Nomber3D = Load("GUI/Nomber3D");
    }

    private static GameObject Load(string path)
    {
        return (GameObject)Resources.Load("Prefabs/" + path);
    }
}

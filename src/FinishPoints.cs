/*
 * Runs one group of energy points. The parent's sequencer calls AddPoint to arm the group, and
 * from then on every frame scans each remaining point for a sheep within 0.5 units. Each touched
 * point is collected, scored and destroyed. When the last one goes, the group reveals a map block,
 * moves and zooms the camera, opens and closes its fences and plays exit teleport effects. It then
 * advances the static counter in FinishPointsBase so the next numbered group is armed.
 */
using UnityEngine;
using System.Collections.Generic;

public class FinishPoints : MonoBehaviour
{
    public float zoomCameraTo;
    public float cameraMoveToX;
    public float cameraMoveToZ;
    public MapBlock showMapBlock;

    public bool shoeExitTeleort;
    public TeleportExitLevel[] shoeExitTeleorts;

    public FencePointOpen[] fenceOpen;
    public FencePointOpen[] fenceClose;

    private List<Transform> listPoints;
    private bool action;
    
    private FinishPointsBase finishPointsBase;

    private Transform _transform;
    
    void Awake()
    {
        useGUILayout = false;
    }

    void Start()
    {
        _transform = transform;
        finishPointsBase = transform.parent.GetComponent<FinishPointsBase>();
        // GetComponentsInChildren includes this object's own transform, so it is skipped. Every
        // other child counts toward the level total and stays hidden until AddPoint arms the
        // group.
        foreach (Transform pos in GetComponentsInChildren<Transform>()) {  
            if (pos != _transform) {
                GlobalBase.instance.EnergyPointsAmount++;
                pos.renderer.enabled = false;
            }
        }
    }

    void Update()
    {
        CollisionPoints();
    }

    private void CollisionPoints()
    {
        if (action) {
            for (int i = 0; i < listPoints.Count; i++) {
                Moving hit = MyCollision.Scan(listPoints[i].position, 0.5f);
                if (hit != null) { 
                    if (hit.gameObject.tag == "Sheep") {
                        ContactSheep(i);
                    }
                }
            }
        }
    }

    private void ContactSheep(int f)
    {
        Sound.Play(ControllerAudio.thisLink.clipEnergy);

        GameObject go = listPoints[f].gameObject;
        Vector3 pos = go.transform.position;

        Instantiate(ControllerObjectLoad.Plasma2, pos, new Quaternion(0, 0, 0, 0));

        listPoints.Remove(go.transform);
        Destroy(go);
        // This branch runs once, when this removal empties the list. The collection count and the
        // score below apply to every point.
        if (listPoints.Count == 0) {

            ShowMapBlock(showMapBlock);
            ControllerCamera.Zoom = zoomCameraTo;
            ControllerCamera.Move(cameraMoveToX, cameraMoveToZ);

            foreach (FencePointOpen fence in fenceOpen) {
                fence.Open();
            }

            foreach (FencePointOpen fence in fenceClose) {
                fence.Close();
            }

            // Raising the shared number and setting the flag makes FinishPointsBase arm the group
            // named with the next integer on its following Update.
            FinishPointsBase.startNumberPoint++;
            FinishPointsBase.searchToShowPoint = true;

            if (shoeExitTeleort) {
                finishPointsBase.teleport.PlayFX();
            }

            if (shoeExitTeleorts.Length >= 1) {
                foreach (TeleportExitLevel item in shoeExitTeleorts) {
                    item.PlayFX();
                }
            }

        }
        GlobalBase.instance.EnergyPointsAmountTake++;       
        ControllerScores.AddScores(ControllerScores.HowMuch.FinishPoint, pos);
    }    

    public void AddPoint()
    {
        listPoints = new List<Transform>();
        action = true;
        // The array is taken before the loop, so the Plasma1 objects parented to points here are
        // not picked up as points themselves.
        Transform[] pos = GetComponentsInChildren<Transform>();
        foreach (Transform item in pos) { 
            if (item != _transform) {
                listPoints.Add(item);
                GameObject go = (GameObject)Instantiate(ControllerObjectLoad.Plasma1, new Vector3(item.position.x, 0.3f, item.position.z), new Quaternion(0, 0, 0, 0));
                go.transform.parent = item;
            }
        }
    }

    private void ShowMapBlock(MapBlock mb)
    {
        if (mb != null) {
            mb.show = true;
        }
    }
}

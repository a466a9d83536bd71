/*
 * A grid turret that fires laser bolts on a timer and, unless notRotate is set, turns 90 degrees
 * after each shot. Start snaps it to whole-unit grid coordinates, registers it on the map and
 * marks hidden fences around its cell. Update runs the shot and turn timers only while UnitActive
 * is true. Shot does nothing while a turn is in progress, so firing and rotation alternate.
 */
using UnityEngine;

public class Laser : MonoBehaviour, IUnit, IUnitMapShow
{
    public float delayOneShot;
    public bool notRotate;

    private const float PAUSE_TURN = 0.5f;
    private const int SHOT_TO_TURN = 1;
    public float pauseToNextShot = 1.5f;    
    private int shotToTurn;
    private float pauseShot;

    private float turnTo;
    private float pause_turn;
    private bool turn;

    private Transform _transform;
    private bool _show;
    private bool _unitActive;
    private Vector3 _startLocalScale;

    void Awake()
    {
        useGUILayout = false;
    }

    void Start()
    {
        _transform = transform;
        int _x, _z;
        Vector3 pos = _transform.position;
        _x = Mathf.RoundToInt(pos.x);
        _z = Mathf.RoundToInt(_transform.position.z);
        _transform.position = new Vector3(_x, 0, _z);
        // The rounded yaw is the base for the 90-degree steps. A laser placed at 45 degrees turns
        // to 135, 225, 315 and then 0.
        turnTo = Mathf.RoundToInt(_transform.eulerAngles.y);
        Map.instance.AddData(_x, _z, this);
        MapFence.HideFenceSet(_x, _z);
        
        // Starting the clock below zero delays only the first shot. With delayOneShot 0.5 and
        // pauseToNextShot 1.5 it fires after 2 seconds of active time, then every 1.5 seconds.
        pauseShot -= delayOneShot;  
        _startLocalScale = _transform.localScale;
    }

    void Update()
    {
        if (UnitActive) {
            Shot();
            if (!notRotate) { 
                Turn();
            }
        }
    }

    private void Shot()
    {
        if (!turn) {
            pauseShot = pauseShot + (SHOT_TO_TURN * Time.deltaTime);
            if (pauseShot > pauseToNextShot) {
                shotToTurn++;
                pauseShot = 0;
                GameObject go = (GameObject)Instantiate(ControllerObjectLoad.LaserFire, _transform.position, _transform.rotation);
                go.transform.position -= go.transform.right * 0.5f;
                go.transform.Translate(new Vector3(0, -0.15f, 0));
                LaserShot.Create(_transform.position, _transform.localRotation);
                animation.Play(); 
            }
        } 
    }

    private void Turn()
    {
        if (!turn) {
            // After SHOT_TO_TURN shots the laser waits PAUSE_TURN seconds, then picks the next
            // target: 270 wraps to 0, and any lower value gains 90.
            if (shotToTurn >= SHOT_TO_TURN) {
                pause_turn = pause_turn + (SHOT_TO_TURN * Time.deltaTime);
                if (pause_turn > PAUSE_TURN) {
                    turn = true;
                    turnTo = (turnTo < 270) ? (turnTo += 90) : 0;
                    shotToTurn = 0;
                    pause_turn = 0;               
                }
            }
        }        

        if (turn) {    
            // Unity reports eulerAngles.y in the range 0 to 360, and a yaw turning up from 270
            // reads just under 360. A target of 0 is therefore checked against 360.
            float v = (turnTo != 0) ? turnTo : 360;        
            float turnX = Mathf.LerpAngle(_transform.eulerAngles.y, turnTo, 5f * Time.deltaTime);
            _transform.eulerAngles = new Vector3(_transform.eulerAngles.x, turnX, _transform.eulerAngles.z);
            if (GlobalBase.Distance(v, _transform.eulerAngles.y) <= 1f) {
                // LerpAngle only approaches the target, so once within one degree the yaw is set
                // exactly and the turn ends, letting Shot run again.
                _transform.eulerAngles = new Vector3(_transform.eulerAngles.x, turnTo, _transform.eulerAngles.z);
                turn = false;
            }
        }
    }
    public UnitTag TagUnit
    {
        get { return UnitTag.Laser; }
    }
    public GameObject Go
    {
        get { return gameObject; }        
    }
    public bool UnitActive
    {
        get
        {
            return _unitActive;
        }
        set
        {
            _unitActive = value;
        }
    }
    public ShowFxTip GetFxTip
    {
        get { return ShowFxTip.Scale; }
    }
    public ShowFxLayer GetFxLayer
    {
        get { return ShowFxLayer.First; }
    }
    public bool Show
    {
        get { return _show; }
        set {
            _show = value;
            Transform[] allChildren = GetComponentsInChildren<Transform>();
            foreach (Transform child in allChildren)
            {
                if (child.renderer != null)
                {
                    child.renderer.enabled = value; 
                }
            }
        }
    }
    public bool NoRemoveShowList
    {
        get { return true; }
    }
    public Vector3 StartLocalScale
    {
        get { return _startLocalScale; }
    }
}

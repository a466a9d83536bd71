/*
 * A floor tile that collapses after a sheep steps on it. Once active and touched, it jitters
 * around its start position for SecondsToFall seconds. It then removes its grid cell from the
 * floor map, plays a sound and sinks with growing speed for one second before hiding. It registers
 * with CharacterBoss so the boss can destroy it, and both its UnitActive and Destruction paths
 * write the same floor cell.
 */
using UnityEngine;

public class FloorFall : MonoBehaviour, IBossDestructions, IUnitMapShow {

    public float SecondsToFall = 1f;
    private bool onFloor;
    private bool activeOnFloor;
    private bool fxFall;
    private float time;
    private Vector3 position;
    
    private Transform _transform;
    private bool _unitActive;
    private bool _show;
    private Vector3 _startLocalScale;

    void Awake()
    {
        useGUILayout = false;
    }
	
	void Start ()
    {
        _transform = transform;
        position = _transform.position;
        _startLocalScale = _transform.localScale;
        CharacterBoss.AddListDestructions(this);
	}

    void Update ()
    {
        OnFloor();
        FxFall();
	}

    private void OnFloor()
    {
        if (UnitActive)
        {
            if (activeOnFloor == false)
            {
                // The sheep check uses the stored start position, not the shaking transform, so
                // the trigger point stays fixed.
                Moving hit = MyCollision.Scan(position, 0.4f);
                if (hit != null) { 
                    if (hit.gameObject.tag == "Sheep") {
                        activeOnFloor = true;
                    }
                }
            } 
            else 
            {
                if (onFloor == false) {
                    time = time + Time.deltaTime;                   
                    // Each frame lerps a fraction of Time.deltaTime / 3 toward a random point
                    // within one unit, recomputed from the start position. At 60 fps the tile
                    // therefore sits at most about 0.006 units off its start, a tremble rather
                    // than a drift.
                    float X = Mathf.Lerp(position.x, Random.Range(position.x - 1f, position.x + 1f), Time.deltaTime / 3);
                    float Z = Mathf.Lerp(position.z, Random.Range(position.z - 1f, position.z + 1f), Time.deltaTime / 3);
                    _transform.position = new Vector3(X, position.y, Z);                    

                    if (time > SecondsToFall) {
                        // time is reset here because FxFall reuses it as the fall clock.
                        time = 0;
                        DataMapActive = false;
                        onFloor = true;
                        fxFall = true;
                        Sound.Play(ControllerAudio.thisLink.clipFloorFall);                        
                    }
                }
            }
        }
    }

    private void FxFall()
    {
        if (fxFall) {
            time = time + Time.deltaTime;
            // The drop per frame is time × 10 × deltaTime, so the speed grows linearly and the
            // tile sinks about five units before it is hidden after one second.
            _transform.position = _transform.position - new Vector3(0, (time * 10) * Time.deltaTime, 0);
            if (time > 1) {               
                renderer.enabled = false;
                fxFall = false;
            }
        }
    }

    private bool DataMapActive
    {
        set {
            int x = Mathf.RoundToInt(position.x);
            int z = Mathf.RoundToInt(position.z);
            MapFloor.Set(new Vector3(x, 0, z), value);
        }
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
            DataMapActive = value; 
        }
    }
    public ShowFxTip GetFxTip
    {
        get { return ShowFxTip.ScaleOnlyZ; }
    }
    public ShowFxLayer GetFxLayer
    {
        get { return ShowFxLayer.FloorFance; }
    }
    public bool Show
    {
        get { return _show; }
        set { 
            // Once the tile has fallen, show and hide requests are ignored so they cannot
            // re-enable the renderer.
            if (onFloor == false) {
                _show = value;
                renderer.enabled = value;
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
    public void Destruction()
    {
        DataMapActive = false;
        Destroy(gameObject);
    }
    public Transform TransformUnit
    {
        get { return _transform; }
    }
}

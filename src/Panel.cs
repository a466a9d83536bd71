/*
 * Base class for panels that slide along local Y. Start calls Show, which snaps the panel to
 * startY, and each Update then eases it toward the Y it was placed at (FxUp). Hide raises
 * Close_PanelStartFx and moves the panel up at constant speed to Y 1.0 (FxHide). Remove then
 * raises Close_Panel and destroys the panel. All motion uses ControllerGamePause.deltaTime, and
 * LoadPanel clones a prefab from Resources under the main camera.
 */
using UnityEngine;


public class Panel : MonoBehaviour 
{	
	protected enum FXShowing { FxUp, FxHide }
	
	/// <summary>
	/// This field keeps its default value, FxUp (the first enum member), so Start always opens the
	/// panel with the eased slide.
	/// </summary>
	private FXShowing startFxShow;
	
	public float startY = -1.5f;
	
	public PanelButton[] listButtoms;
	public Transform[] panelElement;
	
	private FXShowing fxshow;
	
	private bool showing;
	private float moveToY;
	
	protected Transform _transform;

    public event MyEventHandler Close_Panel;
    public event MyEventHandler Close_PanelStartFx;

    void Awake()
    {
        // Optimization
        useGUILayout = false;
    }
	
	protected virtual void Start()
	{
		_transform = transform;
		
		Show(startFxShow, startY, _transform.localPosition.y);
	}

    protected virtual void Update()
    {
        Showing();
    }
	
	private void Showing()
	{
		if(showing && fxshow == FXShowing.FxUp)
		{	
			FxUp();
		}
		
		if(showing && fxshow == FXShowing.FxHide)
		{
			FxHide();
		}
	}
	
	private void FxUp()
	{
		float f;
		
		Vector3 vec3 = _transform.localPosition;		
		// Lerp with factor 3*deltaTime covers a fixed share of the remaining gap each frame, so
		// the panel slows near the target. At 60 fps that is about 5% of the gap per frame, and
		// the motion stops within 0.005 of the target.
		f = Mathf.Lerp(vec3.y, moveToY, 3.0f*ControllerGamePause.deltaTime);
		
		_transform.localPosition = new Vector3(_transform.localPosition.x, f, _transform.localPosition.z);
		
		if(GlobalBase.Distance(_transform.localPosition.y, moveToY) < 0.005f) 
		{ 
			showing = false;
		}
	}
	
	private void FxHide()
	{	 
		// Hide moves up at a constant 1 unit per second of pause-aware time, and stops once it is
		// within 0.02 below the target or past it.
		_transform.localPosition += new Vector3(0, ControllerGamePause.deltaTime, 0);	
		
		if(_transform.localPosition.y > moveToY - 0.02f) 
		{ 
			showing = false;
			
			// Убиваем окно...
			Remove();
		}
	}
	
	protected float GetPanelMoveY
	{
		get
		{
			return GlobalBase.Distance(_transform.localPosition.y, moveToY);
		}
	}
	
	protected void Show(FXShowing fxshow, float moveToY)
	{
		Show(fxshow, _transform.localPosition.y, moveToY);
	}
	
	protected void Show(FXShowing fxshow, float moveStartY, float moveToY)
	{	
		this.moveToY = moveToY;
		this.fxshow = fxshow;
		 
		showing = true;
		
		// Only the start Y is applied now; the movement toward moveToY happens in later Updates.
		_transform.localPosition = new Vector3(_transform.localPosition.x, moveStartY, _transform.localPosition.z);
	}
	
	protected void Hide()
	{
        if (this.Close_PanelStartFx != null) Close_PanelStartFx(null);

        Show(FXShowing.FxHide, 1.0f);
	}
	
	protected void Remove()
	{
        if (this.Close_Panel != null) Close_Panel(null);

        Object.Destroy(this.gameObject);
	}
	
	/// <summary>
	/// There is no getter; the setter writes blocked on every button in listButtoms.
	/// </summary>
	protected bool BlockedAllButtom
	{
		set
		{
			foreach(PanelButton element in listButtoms)
			{
				element.blocked = value;
			}
		}
	}
	
	protected bool ShowingComleted
	{
		get
		{
			return !showing;
		}
	}

    protected static Panel LoadPanel(string pathToPrefab)
    {
        Transform parent = Camera.main.transform;

        if (parent != null)
        {
            GameObject thisGameObject = (GameObject)GameObject.Instantiate(Resources.Load(pathToPrefab));

            // The local pose is read before reparenting and written back afterwards, so the
            // prefab's stored offset becomes an offset from the camera.
            Vector3 pos = thisGameObject.transform.localPosition;
            Quaternion quat = thisGameObject.transform.localRotation;

            thisGameObject.transform.parent = parent;
            thisGameObject.transform.localPosition = pos;
            thisGameObject.transform.localRotation = quat;

            return thisGameObject.GetComponent<Panel>();
        }
        else
        {
            return null;
        }
    }
}

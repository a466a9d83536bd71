/*
 * A clickable panel button. OnTouchDown acts only when the button is unblocked, Click_Buttom has
 * handlers and ControllerMouse reports a left click. It then plays the click sound, raises
 * Click_Buttom with itself and starts a Y-scale pulse. Each Update advances the pulse and applies
 * the blocked look, either hiding the renderer or dimming its _TintColor alpha.
 */
using UnityEngine;


public class PanelButton : MonoBehaviour {
		
	public enum EffectClick { None, ScaleY }
	
	public enum EffectBlocked { None, Hide, Alpha }
	
	public int ID;
	public bool blocked;
	
	public EffectBlocked blockedEffect;
	public EffectClick effectClick = EffectClick.ScaleY;

	protected bool clickFX;	
	
	private bool scaleEnd;
	private float size;
	
	protected Transform _transform;	
	private Vector3 _vec3;

    public event MyEventHandler Click_Buttom;
	
    protected virtual void Awake()
    {
        // Optimization
        useGUILayout = false;
		
		_transform = transform;
    }
    	
	protected virtual void Start() {
		
		_vec3 = _transform.localScale;
		
		Blocked();
	}

    protected virtual void Update() {		
		
		if(effectClick == EffectClick.ScaleY)
		{
			Scaling();
		}
		
		Blocked();
    }
	
	private void Blocked()
	{
		if(blockedEffect == EffectBlocked.Hide)
		{
			if(blocked && renderer.enabled)
			{
				renderer.enabled = false;
			}
			if(!blocked && !renderer.enabled)
			{
				renderer.enabled = true;
			}
		}
		
		if(blockedEffect == EffectBlocked.Alpha)
		{
			float a = renderer.material.GetColor("_TintColor").a;
			
			// When blocked, alpha drops to 0.25 if it is 0.5 or more. When unblocked, alpha is set
			// to 0.5 whenever it is at most 0.5.
			if(blocked && a >= 0.5f)
			{
				renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.25f));				
			}
			if(!blocked && a <= 0.5f)
			{
				renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			}
		}
	}
	
	private void Scaling()
	{
		if(clickFX)
		{
			if(!scaleEnd)
			{
				// The pulse adds 2 per second to Y scale until the extra passes 0.3, then removes
				// 5 per second down to the scale saved in Start. That is about 0.15 s up and 0.06
				// s down.
				size += 2.0f*ControllerGamePause.deltaTime;
				
				if(size > 0.3f) 
				{ 
					scaleEnd = true;
				}
			}
			else
			{
				size -= 5.0f*ControllerGamePause.deltaTime;
				
				if(size <= 0) 
				{ 					
					scaleEnd = clickFX = false;
					size = 0;
				}		
			}
			
			_transform.localScale = new Vector3(_vec3.x, _vec3.y + size, _vec3.z);	
		}
	}

    public virtual void OnTouchDown()
    {
        if (!blocked && Click_Buttom != null && ControllerMouse.ClickLeft)
        {
            Sound.Play(ControllerAudio.thisLink.clipClickButton);

            Click_Buttom(this);
            clickFX = true;
        }
    }	
}

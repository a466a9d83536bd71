/*
 * Fades a black overlay's _TintColor alpha toward a target set through the static SetAlpha, at 1.5
 * per second. The target and running flag are static, so panels can start a fade without holding a
 * reference. The getter returns the last alpha reached. The renderer is turned on while fading and
 * turned off once a fade to 0 ends.
 */
using UnityEngine;

public class PanelBlackBack : MonoBehaviour 
{
	const string NAME_COLOR = "_TintColor";	
	const float ALPHA_SPEED = 1.5f;

    private static bool playAlpha;
    private static float alphaTo;
	private static float alphaTic;
	
    private float alpha;
	
	private Renderer _renderer;
	private Material _renMat;

    void Awake()
    {
        // Optimization
        useGUILayout = false;
    }

    void Start() 
	{
        _renderer = renderer;
        _renMat = _renderer.material;
		
		// Start resets the shared static state, so a new instance begins hidden with alpha 0.
		playAlpha = false;
		Alpha = alphaTic = 0;
		
		_renderer.enabled = false;
    }
	
	void Update() 
	{
		PlayAlpha();
	}
	
	public void PlayAlpha()
	{
		if(playAlpha)
		{
			_renderer.enabled = true;
			
			if(Alpha < alphaTo)
			{
				Alpha += ALPHA_SPEED*ControllerGamePause.deltaTime;
			}
			else
			{
				Alpha -= ALPHA_SPEED*ControllerGamePause.deltaTime;
			}
			
			// Once alpha is within 0.05 of the target, it snaps to the target and the fade stops.
			if(GlobalBase.Distance(Alpha, alphaTo) < 0.05f)
			{
				playAlpha = false;
				Alpha = alphaTo;
				
				if(alphaTo == 0) 
				{
				    _renderer.enabled = false;
				}
			}
			
			alphaTic = Alpha;
		}
	}
	
	private float Alpha
	{
		get 
		{           
            return alpha; 
        }
		set 
		{           
            _renMat.SetColor(NAME_COLOR, new Color(0,0,0,value)); 
            alpha = value; 
        }
	}
	
	public static float SetAlpha
	{
		get 
        { 
            return alphaTic; 
        }
		set
		{
			playAlpha = true;
			alphaTo = value; 
		}
	}
}

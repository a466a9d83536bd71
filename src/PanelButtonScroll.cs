/*
 * A slider knob built on PanelButton. A touch on an unblocked knob starts a drag that lasts until
 * the left mouse button is released; Click_Buttom is not raised. While dragging, each Update
 * raises Scroll_Buttom and steps the knob along local X, keeping it between startPos and startPos
 * - SizeScroll. GetScrollLevel maps that range to 0..1, and SetScrollLevel places the knob from a
 * clamped level.
 */
using UnityEngine;


public class PanelButtonScroll : PanelButton {
		
	public float SizeScroll = 1.0f;

	private float move;
	private bool moveClick;
	
	private float startPos;
	private float dist;

    public event MyEventHandler Scroll_Buttom;

    protected override void Awake()
    {
        base.Awake();

        // The X saved in Awake is scroll level 0 and also the largest X the drag allows.
        startPos = _transform.localPosition.x;
    }

    protected override void Start()
    {
        base.Start();

        // This is the camera-to-knob distance minus the near plane; the pointer ray is sampled at
        // this depth.
        dist = GlobalBase.Distance(_transform.position, Camera.mainCamera.transform.position) - Camera.mainCamera.near;
    }

    protected override void Update()
    {
        base.Update();

        Moving();
    }

    public override void OnTouchDown()
    {
        if (!blocked)
        {
            clickFX = true;
            moveClick = true;

            Sound.Play(ControllerAudio.thisLink.clipClickButton);
        }
    }

    private void Moving()
    {
        if (moveClick)
        {
            if (Scroll_Buttom != null) this.Scroll_Buttom(this);

            Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
            Vector3 v = ray.GetPoint(dist);

            Vector3 vMouse = Camera.mainCamera.WorldToScreenPoint(v);
            Vector3 vThis = Camera.mainCamera.WorldToScreenPoint(_transform.position);

            // The step is the screen-space X gap divided by 1000, so a 200-pixel gap moves the
            // knob 0.2 local units in one frame.
            float f = GlobalBase.Distance(vMouse.x, vThis.x) / 1000;

            if(vMouse.x < vThis.x)
            {
                _transform.localPosition += new Vector3(f, 0, 0);

                Vector3 vec3 = _transform.localPosition;

                if (vec3.x > startPos) _transform.localPosition = new Vector3(startPos, _transform.localPosition.y, _transform.localPosition.z);
            }

            if(vMouse.x > vThis.x)
            {
                _transform.localPosition -= new Vector3(f, 0, 0);

                Vector3 vec3 = transform.localPosition;

                if (vec3.x < startPos - SizeScroll) transform.localPosition = new Vector3(startPos - SizeScroll, _transform.localPosition.y, _transform.localPosition.z);
            }

            if (Input.GetMouseButtonUp(0)) moveClick = false;
        }
    }

    public float GetScrollLevel
    {
        get
        {
            // Level 0 is at startPos and level 1 at startPos - SizeScroll. With SizeScroll 2 and X
            // at startPos - 0.5, the level is 0.25.
            return (startPos - _transform.localPosition.x) / SizeScroll;
        }
    }

    public float SetScrollLevel
    {
        set
        {
            float f = value;

            if (f > 1.0f) f = 1.0f;
            if (f < 0.0f) f = 0.0f;

            float fX = startPos - (SizeScroll * f);

            _transform.localPosition = new Vector3(fX, _transform.localPosition.y, _transform.localPosition.z); 
        }
    }
}

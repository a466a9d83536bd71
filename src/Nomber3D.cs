/*
 * A floating number that spawns at a world point, faces the main camera, then rises while spinning
 * and destroys itself. The static Add clones the ControllerObjectLoad.Nomber3D prefab and calls
 * SetNumber at once. Awake has already run by then and stored the template pose, but Start has
 * not. Start later destroys the template, turns the object toward the camera and lifts it by 0.3.
 * SetNumber lays out the digits like a text line and always centers them.
 */
using UnityEngine;


public class Nomber3D : MonoBehaviour 
{	
	private Transform _transform, _camTrans;
	
	public Transform numberPos;
	
	private Vector3 posNumber;
	private Vector3 sizeNumber;
	private Quaternion quatNumber;

	private Transform[] listNumbersTransform = new Transform[15];
	
	private int number;
	
	public bool textCenter;
	private float textCenterMove;
    
	public  float space = 0.055f;
	
	public float angleY;
	
	void Awake() 
	{
		// Optimization
        useGUILayout = false;
		
		_transform = transform;
		// The camera transform is cached here and read once, by PointToCamera during Start.
		_camTrans = Camera.main.transform;
		
		
		posNumber = numberPos.localPosition;
		quatNumber = numberPos.localRotation;
		sizeNumber = numberPos.localScale;
	}
	
	// Use this for initialization
	void Start () 
	{
        Destroy(numberPos.gameObject);
		PointToCamera();
		_transform.position += new Vector3(0, 0.3f, 0);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The object spins at 70 degrees per second about its local Z axis while rising 2 units
		// per second. angleY accumulates the same amount, so starting from 0 the object is
		// destroyed after about 90/70 ≈ 1.3 s.
		float f = Time.deltaTime * 70;
		angleY += f;
		
		_transform.position += new Vector3(0, Time.deltaTime * 2, 0);
		_transform.Rotate(new Vector3(0, 0, f));
		
		if(angleY > 90)
		{
			Object.Destroy(gameObject);
		}
	}

	private void PointToCamera()
	{
		_transform.LookAt(_camTrans.position);
		// LookAt aims the forward axis at the camera. Subtracting 180 from yaw turns the object so
		// its opposite face points at the camera, and roll is set to 0.
		_transform.localEulerAngles = new Vector3(_transform.localEulerAngles.x, _transform.localEulerAngles.y - 180, 0);
	}

    public void SetNumber(int num)
    {
        this.SetNumber(num.ToString());
    }

    public void SetNumber(string s)
    {
        // Максимальное число цифр равно 15-и
        int l = s.Length;

        if (l > listNumbersTransform.Length) l = listNumbersTransform.Length;

        for (int n = 0; n < l; n++)
        {
            if (n < listNumbersTransform.Length)
            {
                int buf = s[n] - '0';
                int pos = l - 1 - n;

                GameObject goBuf = (GameObject)GameObject.Instantiate(ControllerObjectLoad.thisLink.Numbers[buf]);
                Transform trBuf = goBuf.transform;

                // Digits are parented to this object, so they move and spin with it.
                trBuf.transform.parent = _transform;

                trBuf.localPosition = posNumber;
                trBuf.localPosition -= new Vector3(space * pos, 0, 0);

                trBuf.localRotation = quatNumber;
                trBuf.localScale = sizeNumber;

                listNumbersTransform[pos] = trBuf;
            }
            else
            {
                return;
            }
        }

        // Текст по центру

        textCenterMove = (space * l) / 2 - space / 2;

        for (int n = 0; n < listNumbersTransform.Length; n++)
        {
            Transform thisTransform = listNumbersTransform[n];

            if (thisTransform != null)
            {
                thisTransform.localPosition += new Vector3(textCenterMove, 0, 0);
            }
        }
    }
    
    public static void Add(Vector3 v3, int number)
    {
        GameObject go = (GameObject)GameObject.Instantiate(ControllerObjectLoad.Nomber3D
                                                                , v3
                                                                , new Quaternion());

        Nomber3D n3d = go.GetComponent<Nomber3D>();
        // Start runs after this call and lifts the object 0.3 above the given point.
        go.transform.position = v3;
        n3d.SetNumber(number);
    }
}

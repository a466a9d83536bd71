/*
 * Shows a number as a row of digit objects. Awake copies the local pose of the numberPos template
 * and destroys the template. SetNumber first calls Reset to destroy the previous digits, then
 * clones one prefab per character from ControllerObjectLoad.thisLink.Numbers. The last character
 * sits at the template position, and each earlier character sits one space step further toward
 * negative X.
 */
using UnityEngine;

public class My3DGuiLineNumbers : MonoBehaviour {

	public Transform numberPos;
	
	private Vector3 posNumber;
	private Vector3 sizeNumber;
	private Quaternion quatNumber;

	private Transform[] listNumbersTransform = new Transform[15];
	
	private int number;
	
	public bool textCenter;
	private float textCenterMove;
	
	public float space = 0;
	
	void Awake() 
	{
		// Optimization
        useGUILayout = false;

		// The template pose is read before the template is destroyed, and every digit created
		// later reuses this position, rotation and scale.
		posNumber = numberPos.localPosition;
		quatNumber = numberPos.localRotation;
		sizeNumber = numberPos.localScale;

        Object.Destroy(numberPos.gameObject);
	}

    public void SetNumber(int num)
    {
        this.SetNumber(num.ToString());
    }

    public void SetNumber(string s)
    {
        // Удаляю старые цифры
        Reset();

        // Максимальное число цифр равно 15-и
        int l = s.Length;

        // At most 15 characters are placed, because that is the array size; longer strings keep
        // only their first 15 characters.
        if (l > listNumbersTransform.Length) l = listNumbersTransform.Length;

        for (int n = 0; n < l; n++)
        {
            if (n < listNumbersTransform.Length)
            {
                int buf = s[n] - '0';
                // Slot 0 holds the rightmost digit. For "472", '4' goes to slot 2 and is shifted
                // 2*space left, while '2' stays in slot 0 at the template position.
                int pos = l - 1 - n;

                GameObject goBuf = (GameObject)GameObject.Instantiate(ControllerObjectLoad.thisLink.Numbers[buf]);
                Transform trBuf = goBuf.transform;

                trBuf.transform.parent = gameObject.transform;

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
        if (textCenter)
        {
            // The offset is half the row's span minus half a step, which puts the row's middle on
            // the template. With three digits and space 0.1 the offset is 0.15-0.05 = 0.1, so the
            // digits land at 0.1, 0 and -0.1.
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
    }
	
	public void Reset()
	{
		for(int i = 0; i < listNumbersTransform.Length; i++)
		{
			if(listNumbersTransform[i] != null)
			{
				Destroy(listNumbersTransform[i].gameObject);
				listNumbersTransform[i] = null;
			}
		}
	}
}

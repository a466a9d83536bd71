/*
 * Shows a number using a fixed set of digit slots, one per complectNumbers template. Awake records
 * each template's pose, destroys the template and marks its slot empty with -1 in howNumber.
 * SetNumber compares each new digit with howNumber and rebuilds only the slots whose digit
 * changed. SetAlpha tints every shown digit, and Reset destroys all of them.
 */
using UnityEngine;

public class My3DGuiNumber : MonoBehaviour {

	public Transform[] complectNumbers;
	
	private Vector3[]    posNumber;
	private Vector3[]   sizeNumber;
	private Quaternion[] quatNumber;

    private GameObject[] listNumbers;
	private int[] howNumber;
	
	private int length;

    void Awake()
    {
        // Optimization
        useGUILayout = false;

        length = complectNumbers.Length;

        // The arrays are created only when at least one template is assigned, and SetNumber,
        // SetAlpha and Reset all index into them.
        if (length > 0)
        {
            posNumber  = new Vector3[length];
            quatNumber = new Quaternion[length];
            sizeNumber = new Vector3[length];

            howNumber = new int[length];

            listNumbers = new GameObject[length];

            // Сохраняю координаты и поворот
            for (int i = 0; i < length; i++)
            {
                posNumber[i] = complectNumbers[i].transform.localPosition;
                quatNumber[i] = complectNumbers[i].transform.localRotation;
                sizeNumber[i] = complectNumbers[i].transform.localScale;

                Destroy(complectNumbers[i].gameObject);
                howNumber[i] = -1;
            }
        }
    }
	
	// DestroyLoad number...
	public void SetNumber(int num)
	{
		this.SetNumber(num.ToString());
	}
	
	public float SetAlpha
	{
		set
		{
			for(int i = 0; i < listNumbers.Length; i++)
			{
				if(listNumbers[i] != null)
				{
					// Only alpha varies: RGB stays at grey 0.5, and slots without a digit are
					// skipped.
					listNumbers[i].renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, value));
				}
			}
		}
	}
	
	// DestroyLoad number...
	public void SetNumber(string s)
	{
		// Slot 0 holds the rightmost digit. Slots above the new length are emptied, so a shorter
		// number leaves no old high digits showing.
		int l = s.Length;
		
		// Extra characters are dropped from the end. With 3 slots, "12345" is shown as "123", with
		// '3' in slot 0.
		if(l > length) l = length;
		
		for(int pos = l; pos < length; pos++)
		{
			if(howNumber[pos] >= 0)
			{
				Destroy(listNumbers[pos]);
				listNumbers[pos] = null;
				howNumber[pos] = -1;
			}
		}
		
		for(int n = 0; n < l; n++)
		{
			if(n < length)
			{
				int buf = s[n]-'0';
				int pos = l - 1 - n;
				
				// Unchanged digits are kept. Going from 129 to 125, only the object in slot 0 is
				// destroyed and recreated.
				if(howNumber[pos] != buf)
				{
					// Destroy old LoadNumber...
					if(howNumber[pos] >= 0)
					{
						Destroy(listNumbers[pos]);
					}
		
		            GameObject goBuf = (GameObject)GameObject.Instantiate(ControllerObjectLoad.thisLink.Numbers[buf]);
					
					goBuf.transform.parent = gameObject.transform;
					goBuf.transform.localPosition = posNumber[pos];
					goBuf.transform.localRotation = quatNumber[pos];
					
					goBuf.transform.localScale = sizeNumber[pos];
					
					listNumbers[pos] = goBuf;
					howNumber[pos] = buf;
				}
			}
			else
			{
				return;
			}
		}
	}		
	
	// Destroy all LoadNumber...
	public void Reset()
	{
		for(int i = 0; i < listNumbers.Length; i++)
		{
			if(listNumbers[i] != null)
			{
				// howNumber is cleared too, so the next SetNumber recreates every digit.
				Destroy(listNumbers[i].gameObject);
				listNumbers[i] = null;
				howNumber[i] = -1;
			}
		}
	}
}

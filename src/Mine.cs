/*
 * A grid mine. Each frame while active, it scans for a moving character within 1.1 units; the
 * first hit plays the arming animation and starts a timer. About two seconds after arming, the
 * next scan that finds a non-stopped character sets it off. The explosion removes each
 * non-immortal character within 2 units, then unregisters the mine from Map and the fence data and
 * destroys it. The mine registers with Map at its rounded cell in Start, and Del undoes that
 * registration.
 */
using UnityEngine;

public class Mine : MonoBehaviour, IUnit, IUnitMapShow
{
	private const float RADIUS_EXP = 2f;

	/// <summary>
	/// Trigger radius; the kill radius RADIUS_EXP is wider.
	/// </summary>
	private const float RADIUS_ACT = 1.1f;

	private bool armed;

	private bool readyToExplode;

	private float time;

	private int x;

	private int z;

	private Transform _transform;

	private Character move;

	private bool _show;

	private bool _unitActive;

	private Vector3 _startLocalScale;

	public UnitTag TagUnit => UnitTag.Mine;

	public GameObject Go => gameObject;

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

	public ShowFxTip GetFxTip => ShowFxTip.Scale;

	public ShowFxLayer GetFxLayer => ShowFxLayer.First;

	public bool Show
	{
		get
		{
			return _show;
		}
		set
		{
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

	public bool NoRemoveShowList => true;

	public Vector3 StartLocalScale => _startLocalScale;

	private void Awake()
	{
		useGUILayout = false;
	}

	private void Start()
	{
		_transform = transform;
		_startLocalScale = transform.localScale;
		// Snaps to the integer grid, e.g. x 3.4 becomes cell 3; Del reuses x and z to unregister.
		x = Mathf.RoundToInt(_transform.position.x);
		z = Mathf.RoundToInt(_transform.position.z);
		transform.position = new Vector3(x, 0f, z);
		MapFence.HideFenceSet(x, z);
		Map.instance.AddData(x, z, this);
	}

	private void Update()
	{
		if (UnitActive)
		{
			Scan();
		}
	}

	private void Scan()
	{
		move = MyCollision.Scan(_transform.position, RADIUS_ACT);
		if (move != null && !move.Stop)
		{
			if (!animation.isPlaying && !armed)
			{
				animation.Play("active");
				armed = true;
				Sound.Play(ControllerAudio.thisLink.clipMineOn, 0.7f);
			}
			if (readyToExplode)
			{
				Explore();
			}
		}
		// Once the one-shot "active" animation ends, the armed mine loops "rotate".
		if (!animation.isPlaying && armed)
		{
			animation.Play("rotate");
		}
		// Time keeps adding while it is at or below 2, so readiness comes on the first frame after
		// it passes 2 seconds. The timer keeps running even if the character has left.
		if (armed && !readyToExplode)
		{
			if (time <= 2f)
			{
				time += Time.deltaTime;
			}
			else
			{
				readyToExplode = true;
			}
		}
	}

	private void Explore()
	{
		Sound.Play(ControllerAudio.thisLink.MineExplorer);
		int passes = 0;
		// Each pass finds at most one character, so scanning repeats until none is found. Passes
		// increment before the check, so the loop stops after 101 passes even if scans keep
		// returning a character, e.g. an immortal one that is never removed.
		do
		{
			passes++;
			move = MyCollision.Scan(_transform.position, RADIUS_EXP);
			if (move != null && !move.Immortality)
			{
				if (move.tag == "Sheep")
				{
					LightFlashFX.Create(new Vector3(move.RetVector3.x, 0.3f, move.RetVector3.z), new Color(0f, 0f, 1f), 15f);
					Object.Instantiate(ControllerObjectLoad.thisLink.FXParticleSheepDead, move.RetVector3, default(Quaternion));
				}
				else
				{
					Object.Instantiate(ControllerObjectLoad.TeleportIn, new Vector3(move.RetXf, 0.2f, move.RetZf), default(Quaternion));
				}
				move.RemoveCharacter();
			}
			if (passes > 100)
			{
				break;
			}
		}
		while (move != null);
		Del();
	}

	/// <summary>
	/// Undoes Start's registration, spawns the explosion effect at height 0.4 with a red flash, and
	/// destroys the mine.
	/// </summary>
	private void Del()
	{
		MapFence.HideFenceDel(x, z);
		Map.instance.DelData(x, z);
		Object.Instantiate(ControllerObjectLoad.MineExp, new Vector3(x, 0.4f, z), default(Quaternion));
		LightFlashFX.Create(new Vector3(x, 1f, z), new Color(1f, 0f, 0f), 15f);
		Object.Destroy(gameObject);
	}
}

/*
 * A floor switch that holds a sheep. When active, UnitAction makes an arriving CharacterSheep sit
 * and presses the button. Each frame while pressed, it scans a 0.45-unit radius; if no sheep is
 * found, the button is released and the sheep reference is dropped. When the public showBlock flag
 * is set while pressed, the sheep stands up and endWait stops all further updates. Toggling
 * UnitActive also sets MapFloor for this position and the particle effect.
 */
using UnityEngine;

public class TransformButSheep : MonoBehaviour, IUnit, IUnitAction, IUnitMapShow
{
	private CharacterSheep sheep;

	private int x;

	private int z;

	private bool wait;

	private bool endWait;

	private Transform _transform;

	private Moving move;

	public bool getDown;

	public bool showBlock;

	public GameObject particleFx;

	private GameObject _particleFx;

	private bool _show;

	private bool _unitActive;

	private Vector3 _startLocalScale;

	public UnitTag TagUnit => UnitTag.TransformButSheep;

	/// <summary>
	/// Sets wait and the public getDown together. False also forgets the sheep. The switch sound
	/// plays on both press and release.
	/// </summary>
	public bool DownBut
	{
		set
		{
			wait = value;
			getDown = value;
			if (!value)
			{
				sheep = null;
			}
			Sound.Play(ControllerAudio.thisLink.clipFloorSwitch);
		}
	}

	public GameObject Go => gameObject;

	private bool ShowPartile
	{
		// Creates the particle effect the first time it is shown; later calls only toggle its
		// renderers.
		set
		{
			if (_particleFx != null)
			{
				ParticleRenderer[] particles = _particleFx.GetComponentsInChildren<ParticleRenderer>();
				foreach (ParticleRenderer particle in particles)
				{
					particle.renderer.enabled = value;
				}
			}
			else if (value)
			{
				_particleFx = (GameObject)Object.Instantiate(particleFx, transform.position, default(Quaternion));
			}
		}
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
			MapFloor.Set(transform.position, value);
			ShowPartile = value;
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
		// Snaps to the integer cell and registers there.
		x = Mathf.RoundToInt(_transform.position.x);
		z = Mathf.RoundToInt(_transform.position.z);
		_transform.position = new Vector3(x, 0f, z);
		Map.instance.AddData(x, z, this);
		_startLocalScale = _transform.localScale;
	}

	private void Update()
	{
		if (!UnitActive || endWait)
		{
			return;
		}
		// Checked before the scan, so a held sheep is made to stand before anything can release
		// it; endWait then freezes this switch for good.
		if (wait && showBlock)
		{
			endWait = true;
			sheep.Sit = false;
		}
		// Once showBlock is set, the particle effect is removed for good.
		if (showBlock && _particleFx != null)
		{
			Object.Destroy(_particleFx);
			_particleFx = null;
		}
		if (wait && !endWait)
		{
			// Only a sheep-tagged character within 0.45 keeps the button down.
			move = MyCollision.Scan(_transform.position, 0.45f);
			if (move == null || move.gameObject.tag != "Sheep")
			{
				DownBut = false;
			}
		}
	}

	public void UnitAction(MonoBehaviour _mb)
	{
		// Ignored while already pressed or after showBlock, so each press holds one sheep.
		if (UnitActive && !wait && !showBlock && _mb is CharacterSheep)
		{
			sheep = (CharacterSheep)_mb;
			sheep.Sit = true;
			DownBut = true;
		}
	}
}

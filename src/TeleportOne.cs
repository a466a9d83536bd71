/*
 * A single-use teleport. The first active UnitAction with a Character hides it, stops it, makes it
 * immortal and hides the pad's particles. Each frame the 0.5-second pause counts down. The
 * character is then moved to pointTo with its flags restored, and the teleport unregisters its
 * cell from Map and destroys itself. While it holds a character, it ignores further characters and
 * Show changes.
 */
using UnityEngine;

public class TeleportOne : MonoBehaviour, IUnit, IUnitAction, IUnitMapShow
{
	private const float IN_PAUSE = 0.5f;

	private Transform _transformTeleport;

	private Character toMove;

	private float toPause;

	public GameObject pointTo;

	public GameObject teleportGo;

	private bool _unitActive;

	private bool _show;

	private Vector3 _startLocalScale;

	public UnitTag TagUnit => UnitTag.TeleportOne;

	public GameObject Go => teleportGo;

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

	public ShowFxLayer GetFxLayer => ShowFxLayer.FloorFance;

	public bool Show
	{
		get
		{
			return _show;
		}
		set
		{
			// While a character is inside, Show changes are ignored so the particles stay hidden
			// as UnitAction left them.
			if (toMove == null)
			{
				_show = value;
				ShowPartile = value;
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
		// Registers teleportGo's rounded cell, then parks the root at the origin. The start scale
		// is read before _transformTeleport is set.
		int x = Mathf.RoundToInt(teleportGo.transform.position.x);
		int z = Mathf.RoundToInt(teleportGo.transform.position.z);
		transform.position = new Vector3(x, 0f, z);
		Map.instance.AddData(x, z, this);
		_startLocalScale = transform.localScale;
		_transformTeleport = teleportGo.transform;
		transform.position = new Vector3(0f, 0f, 0f);
	}

	private void Update()
	{
		PauseTeleport();
	}

	private void PauseTeleport()
	{
		if (toMove != null)
		{
			// Release comes on the first frame the pause reaches zero or below, e.g. 0.5 with
			// 0.2-second frames releases on the third frame.
			toPause -= Time.deltaTime;
			if (toPause <= 0f)
			{
				toMove.ShowCharacter = true;
				toMove.Stop = false;
				toMove.Immortality = false;
				toMove.gameObject.transform.position = new Vector3(pointTo.transform.position.x, 0f, pointTo.transform.position.z);
				Object.Instantiate(ControllerObjectLoad.TeleportIn, new Vector3(pointTo.transform.position.x, 0.5f, pointTo.transform.position.z), default(Quaternion));
				MapFence.FenceIsTurn(toMove);
				Sound.Play(ControllerAudio.thisLink.clipTeleportExit);
				Del();
			}
		}
	}

	/// <summary>
	/// Recomputes the same cell as Start from teleportGo and unregisters it before destroying the
	/// root object.
	/// </summary>
	private void Del()
	{
		int x = Mathf.RoundToInt(teleportGo.transform.position.x);
		int z = Mathf.RoundToInt(teleportGo.transform.position.z);
		Map.instance.DelData(x, z);
		Object.Destroy(gameObject);
	}

	public void UnitAction(MonoBehaviour _mb)
	{
		if (!UnitActive)
		{
			return;
		}
		Character character = _mb as Character;
		// Only one passenger at a time; later characters pass through with no effect.
		if (character == null || toMove != null)
		{
			return;
		}
		toMove = character;
		ShowPartile = false;
		character.ShowCharacter = false;
		character.Stop = true;
		character.Immortality = true;
		toPause = IN_PAUSE;
		Sound.Play(ControllerAudio.thisLink.clipTeleportIn);
		Object.Instantiate(ControllerObjectLoad.TeleportIn, new Vector3(_transformTeleport.position.x, 0.3f, _transformTeleport.position.z), default(Quaternion));
		LightFlashFX.Create(new Vector3(_transformTeleport.position.x, 0.3f, _transformTeleport.position.z), new Color(0f, 0f, 1f), 15f);
	}

	private bool ShowPartile
	{
		set
		{
			ParticleRenderer[] particles = _transformTeleport.GetComponentsInChildren<ParticleRenderer>();
			foreach (ParticleRenderer particle in particles)
			{
				particle.renderer.enabled = value;
			}
		}
	}
}

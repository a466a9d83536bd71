/*
 * A reusable teleport. It registers with Map at teleportGo's rounded cell. UnitAction puts each
 * incoming Character into one of 15 slots, hides it, stops it and makes it immortal. While the
 * unit is active, Update rotates the pad and, when activate is set, counts each slot down from 0.5
 * seconds. When a slot reaches zero, its character is moved to pointTo, its flags are restored and
 * effects play. The activate flag clears once every slot is empty.
 */
using UnityEngine;

public class Teleport : MonoBehaviour, IUnit, IUnitAction, IUnitMapShow
{
	private const float IN_PAUSE = 0.5f;

	private Transform _transformTeleport;

	/// <summary>
	/// Works in parallel with listPause by index. At most 15 characters can be in transit; when all
	/// slots are full, AddListTeleport changes nothing.
	/// </summary>
	private Character[] listMove = new Character[15];

	private float[] listPause = new float[15];

	private bool activate;

	private Transform _transform;

	public GameObject pointTo;

	public GameObject teleportGo;

	private bool _unitActive;

	private bool _show;

	private Vector3 _startLocalScale;

	public UnitTag TagUnit => UnitTag.Teleport;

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
		// Relies on Start having set _transformTeleport.
		set
		{
			_show = value;
			_transformTeleport.renderer.enabled = value;
			ShowPartile = value;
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
		// The cell comes from teleportGo, not from this root, and the root ends at the world
		// origin. The start scale is read from the root after that move.
		int x = Mathf.RoundToInt(teleportGo.transform.position.x);
		int z = Mathf.RoundToInt(teleportGo.transform.position.z);
		_transform.position = new Vector3(x, 0f, z);
		Map.instance.AddData(x, z, this);
		_transformTeleport = teleportGo.transform;
		_transform.position = new Vector3(0f, 0f, 0f);
		_startLocalScale = _transform.localScale;
	}

	private void Update()
	{
		if (UnitActive)
		{
			// 15 degrees per second, only while active.
			_transformTeleport.Rotate(0f, 15f * Time.deltaTime, 0f);
			if (activate)
			{
				PauseTeleport();
			}
		}
	}

	private void PauseTeleport()
	{
		bool empty = true;
		for (int i = 0; i < 15; i++)
		{
			if (listMove[i] == null)
			{
				continue;
			}
			// Clamps at zero. A tiny leftover such as 0.001 drops below zero, is not zero that
			// frame, and then clamps on the next frame. So release happens on the frame the slot
			// reads exactly 0.
			listPause[i] = (listPause[i] > 0f) ? listPause[i] - Time.deltaTime : 0f;
			if (listPause[i] == 0f)
			{
				listMove[i].ShowCharacter = true;
				listMove[i].Stop = false;
				listMove[i].Immortality = false;
				listMove[i].gameObject.transform.position = new Vector3(pointTo.transform.position.x, 0f, pointTo.transform.position.z);
				Object.Instantiate(ControllerObjectLoad.TeleportIn, new Vector3(pointTo.transform.position.x, 0.5f, pointTo.transform.position.z), default(Quaternion));
				LightFlashFX.Create(new Vector3(pointTo.transform.position.x, 0.3f, pointTo.transform.position.z), new Color(0f, 0f, 1f), 15f);
				Sound.Play(ControllerAudio.thisLink.clipTeleportExit);
				MapFence.FenceIsTurn(listMove[i]);
				listMove[i] = null;
			}
			// A slot released this frame still counts as occupied, so activate clears one frame
			// later, on a pass where every slot is null.
			empty = false;
		}
		if (empty)
		{
			activate = false;
		}
	}

	/// <summary>
	/// Fills the first free slot and sets activate so Update starts counting it down.
	/// </summary>
	private void AddListTeleport(Character move)
	{
		for (int i = 0; i < 15; i++)
		{
			if (listMove[i] == null)
			{
				Object.Instantiate(ControllerObjectLoad.TeleportIn, new Vector3(_transformTeleport.position.x, 0.3f, _transformTeleport.position.z), default(Quaternion));
				LightFlashFX.Create(new Vector3(_transformTeleport.position.x, 0.3f, _transformTeleport.position.z), new Color(0f, 0f, 1f), 15f);
				Sound.Play(ControllerAudio.thisLink.clipTeleportIn);
				listMove[i] = move;
				listMove[i].ShowCharacter = false;
				listMove[i].Stop = true;
				listMove[i].Immortality = true;
				listPause[i] = IN_PAUSE;
				activate = true;
				break;
			}
		}
	}

	public void UnitAction(MonoBehaviour _mb)
	{
		Character character = _mb as Character;
		if (UnitActive && character != null)
		{
			AddListTeleport(character);
		}
	}

	private bool ShowPartile
	{
		set
		{
			// Toggles only the particle renderers under teleportGo.
			ParticleRenderer[] particles = _transformTeleport.GetComponentsInChildren<ParticleRenderer>();
			foreach (ParticleRenderer particle in particles)
			{
				particle.renderer.enabled = value;
			}
		}
	}
}

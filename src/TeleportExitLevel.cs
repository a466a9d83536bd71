/*
 * The level exit. PlayFX starts a one-time drop effect: FXShowing spawns 15 units above the cell,
 * offset by 0.5, and falls 7 units per second. The camera shakes while the effect is above -1.3.
 * When it first passes below that height, the exit's lights, particles and meshes are shown, and
 * through TeleportOn the exit clears any player arrow and registers in Map. The effect is
 * destroyed below -10. UnitAction counts arriving sheep and opens the level-completed panel when
 * finished plus removed sheep equal the total.
 */
using UnityEngine;

public class TeleportExitLevel : MonoBehaviour, IUnit, IUnitAction
{
	private bool playFX;

	public GameObject FXShowing;

	public GameObject FXContact;

	/// <summary>
	/// finsh is set in Start and getTeleport in Awake; both refer to the latest instance to run
	/// them.
	/// </summary>
	public static TeleportExitLevel finsh;

	private static TeleportExitLevel getTeleport;

	private Transform _transform;

	private bool fXDropShowTeleport;

	private bool fXDropPlay;

	private bool fXDropEndPlay;

	private GameObject fXDropGo;

	public static TeleportExitLevel GetTeleport => getTeleport;

	public UnitTag TagUnit => UnitTag.TeleportExitLevel;

	/// <summary>
	/// Write-only; there is no stored state. Setting it true also registers the exit in Map.
	/// </summary>
	public bool Show
	{
		set
		{
			Light[] lights = GetComponentsInChildren<Light>();
			foreach (Light light in lights)
			{
				light.enabled = value;
			}
			ParticleRenderer[] particles = GetComponentsInChildren<ParticleRenderer>();
			foreach (ParticleRenderer particle in particles)
			{
				particle.renderer.enabled = value;
			}
			MeshRenderer[] meshes = GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer mesh in meshes)
			{
				mesh.enabled = value;
			}
			if (value)
			{
				TeleportOn();
			}
		}
	}

	private void Awake()
	{
		getTeleport = this;
		useGUILayout = false;
	}

	private void Start()
	{
		_transform = transform;
		finsh = this;
	}

	private void Update()
	{
		FXDrop();
	}

	public void PlayFX()
	{
		// playFX makes this a one-shot, so repeated calls do nothing.
		if (!playFX)
		{
			playFX = true;
			fXDropPlay = true;
			Sound.Play(ControllerAudio.thisLink.clipFinishShow);
		}
	}

	private void FXDrop()
	{
		// Runs only between PlayFX and the drop object's destruction.
		if (!fXDropPlay || fXDropEndPlay)
		{
			return;
		}
		if (fXDropGo == null)
		{
			fXDropGo = (GameObject)Object.Instantiate(FXShowing, new Vector3(_transform.position.x + 0.5f, 15f, _transform.position.z + 0.5f), default(Quaternion));
		}
		fXDropGo.transform.position = new Vector3(fXDropGo.transform.position.x, fXDropGo.transform.position.y - 7f * Time.deltaTime, fXDropGo.transform.position.z);
		// Falling from 15 to -1.3 takes about 16.3 / 7 ≈ 2.3 seconds. The show step runs once,
		// guarded by fXDropShowTeleport.
		if (!fXDropShowTeleport && fXDropGo.transform.position.y < -1.3f)
		{
			Sound.Play(ControllerAudio.thisLink.clipFinishExp);
			Show = true;
			fXDropShowTeleport = true;
			Object.Instantiate(FXContact, new Vector3(_transform.position.x, 0f, _transform.position.z), default(Quaternion));
		}
		// Shakes each frame for the whole fall down to -1.3, then stops.
		if (fXDropGo.transform.position.y > -1.3f)
		{
			ControllerCamera.Shaking(Camera.main, 25f);
		}
		// From -1.3 to -10 is another 8.7 units, about 1.2 seconds.
		if (fXDropGo.transform.position.y < -10f)
		{
			Object.Destroy(fXDropGo);
			fXDropEndPlay = true;
		}
	}

	public void UnitAction(MonoBehaviour _mb)
	{
		Character character = _mb as Character;
		if (character != null)
		{
			GlobalBase.instance.SheepCountFinishh++;
			GlobalBase.instance.sheepInFinish = true;
			// Uses the counters as they stand before this character's RemoveCharacter call.
			// Example: 10 sheep, 7 finished, 3 removed opens the panel.
			if (GlobalBase.instance.SheepCountFinishh + GlobalBase.instance.SheepCountRemove == GlobalBase.instance.SheepsCount)
			{
				PanelsController.linkGo.ShowPanelLevelCompleted();
			}
			character.RemoveCharacter();
			Object.Instantiate(ControllerObjectLoad.TeleportIn, new Vector3(_transform.position.x, 0.3f, _transform.position.z), default(Quaternion));
			LightFlashFX.Create(new Vector3(_transform.position.x, 0.3f, _transform.position.z), new Color(0f, 0f, 1f), 15f);
			Sound.Play(ControllerAudio.thisLink.clipTeleportIn);
			ControllerScores.AddScores(ControllerScores.HowMuch.SheepFinish, _transform.position);
			Sound.Play(ControllerAudio.thisLink.clipsSheepFun);
		}
	}

	/// <summary>
	/// Any player arrow on the cell is removed before the exit registers there.
	/// </summary>
	private void TeleportOn()
	{
		int x = Mathf.RoundToInt(transform.position.x);
		int z = Mathf.RoundToInt(transform.position.z);
		ArrowPlayer.ArrowRemove(x, z);
		Map.instance.AddData(x, z, this);
	}
}

/*
 * Shared declarations for the game's units and audio. Map units identify their kind through
 * IUnit.TagUnit. IUnitAction lets a unit react to whatever MonoBehaviour is passed to it.
 * IUnitMapShow exposes the visibility, activity and show-effect settings for each unit. The enums
 * name sounds, music tracks, directions, effect layers and effect kinds.
 */
using UnityEngine;

public enum AudioList
{
	ArrowAdd,
	ArrowDelete,
	ArrowEnd,
	Fall,
	EnemyAttack,
	SheepCryRND,
	SheepCry1,
	SheepCry2,
	SheepCry3,
	SheepCry4,
	SheepCry5,
	SheepFunRND,
	SheepFun1,
	SheepFun2,
	SheepFun3,
	EnemyFall,
	BossHowl,
	BossMove,
	BossDestroyLevel,
	TeleportExit,
	TeleportIn,
	FloorFall,
	FloorSwitch,
	MineOn,
	MineExplorer,
	LaserFire,
	Energy,
	ShowLevelBlock,
	CameraZoom,
	FinishShow,
	FenceOpen,
	Rating,
	FinishExp,
	ClickButton,
	EnemyFly,
	EnemyFlyDestroy,
	SwitchLight,
	TimeBeep
}
public interface IBlaster
{
	void BlasterContact();

	bool TargetBlaster
	{
		get;
		set;
	}
}
public interface IBossDestructions
{
	void Destruction();

	Transform TransformUnit
	{
		get;
	}
}
public interface IReturnGameObject
{
	GameObject ReturnGameObject
	{
		get;
	}
}
public interface IUnit
{
	UnitTag TagUnit
	{
		get;
	}
}
/// <summary>
/// Internal interface that extends IUnit. In this code, each implementation casts the argument to
/// Character or CharacterSheep and ignores any other MonoBehaviour.
/// </summary>
internal interface IUnitAction : IUnit
{
	void UnitAction(MonoBehaviour _mb);
}
public interface IUnitMapShow
{
	/// <summary>
	/// Can be a child object rather than the component's own GameObject; Teleport and TeleportOne
	/// return teleportGo here.
	/// </summary>
	GameObject Go
	{
		get;
	}

	bool UnitActive
	{
		get;
		set;
	}

	ShowFxTip GetFxTip
	{
		get;
	}

	ShowFxLayer GetFxLayer
	{
		get;
	}

	bool Show
	{
		get;
		set;
	}

	/// <summary>
	/// Every implementation in this code returns true.
	/// </summary>
	bool NoRemoveShowList
	{
		get;
	}

	Vector3 StartLocalScale
	{
		get;
	}
}
/// <summary>
/// Four directions, plus zero for no direction.
/// </summary>
public enum MoveTo
{
	up,
	right,
	down,
	left,
	zero
}
public enum MusicList
{
	None,
	BossMusic,
	GameOver,
	LevelMusic1,
	LevelMusic2,
	LevelMusic3,
	LevelMusic4,
	LevelMusic5,
	MenuMusic,
	ModeCheckpointMusic,
	ModeEscapeMusic,
	ModeMaseMusic,
	TimeEnd,
	Win,
	EndGame
}
public enum ShowFxLayer
{
	Start,
	FloorFance,
	First,
	End
}
public enum ShowFxTip
{
	None,
	Scale,
	ScaleOnlyX,
	ScaleOnlyZ
}
public enum UnitTag
{
	Floor,
	ArrowPlayer,
	ArrowRotate,
	ArrowTo1,
	ArrowTo2,
	ArrowTo4,
	Mine,
	Teleport,
	TeleportOne,
	TransformButPlayer,
	TransformButSheep,
	FlyEnemyBut,
	FlyEnemyBase,
	Laser,
	FloorFall,
	TeleportExitLevel,
	ChickPoint,
	FenceOpen,
	Decoration,
	FastMove,
	Fence,
	Blaster,
	EnemyFly,
	ExitFromUFO
}

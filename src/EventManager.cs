/*
 * Serves as a global message bus made of static delegate fields. Scripts add handlers in OnEnable
 * and remove them in OnDisable, and UI or game code calls Invoke to reach every subscriber without
 * holding a direct reference to it. The class keeps no other state, and the fields work without
 * any instance of it in a scene.
 */
using System;
using UnityEngine;

public class EventManager : MonoBehaviour {

	/// <summary>
	/// Each field is null until a handler subscribes, and calling Invoke on a null field throws
	/// NullReferenceException, so a subscriber must be registered before the event is raised.
	/// </summary>
	public static Action fillUpDumperSandEvent ;
	public static Action<int> VehicleChangeEvent;
	public static Action<bool> SwitchToolControlsEvent;
	public static Action<int> ToolSelectEvent;
	public static Action<bool> StartEngineEvent;
	public static Action<GameObject> SwitchVehicleControlsEvent;
	public static Action<bool> ManualGearChangeEvent;
	public static Action<GameObject> MiniMapTargetEvent;
	public static Action<int> CameraSettingEvent;
	public static Action<bool> GamePauseEvent;
	public static Action GameCompleteEvent;
	public static Action GameFailEvent;
	public static Action GameTimeUpEvent;
	public static Action RateUSEvent;
	public static Action RateUSLikeitEvent;
	public static Action RateUSNotNowEvent;
	/// <summary>
	/// This event carries a show or hide flag plus a string; the callers shown always pass
	/// string.Empty.
	/// </summary>
	public static Action<bool,string> ObjectiveDialogeEvent;
	public static Action<bool> HowToplayDialogeEvent;
	public static Action ClickSoundEvent;
	/// <summary>
	/// The bool goes to the subscribers unchanged; EnemyAi treats true as muting its AudioSource.
	/// </summary>
	public static Action<bool> StopSoundsEvent;
	public static Action<bool> StopMusicEvent;
	public static Action<bool> ParkingBarActiveEvent;
	public static Action<float> ParkingBarProgressEvent;
	public static Action<bool> CheckPointsCompleteStatusEvent;
	public static Action SetDumperPositionEvent;
	public static Action<bool> DumperUpperColliderEvent;
	public static Action DumperSandScaleEvent;
	public static Action<bool> DumperStonesEvent;
	public static Action<bool> ShowHelpScreenEvent;
	public static Action ShowSettingDialogeEvent;
}

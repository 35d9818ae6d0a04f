/*
 * Receives vehicle-control switches through EventManager.SwitchVehicleControlsEvent while it is
 * enabled, and exposes handlers for the driving buttons. Restart reloads the scene that is
 * currently open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameController : MonoBehaviour {


	void OnEnable()
	{
		EventManager.SwitchVehicleControlsEvent += SetVehicleControls;
	}
	void OnDisable()
	{
		EventManager.SwitchVehicleControlsEvent -= SetVehicleControls;
	}

	//-----------------------------------------------------
	void SetVehicleControls (GameObject temp)
	{
	   
	}
	public void RacePressed()
	{
		
	}
	public void RaceRelease()
	{
	
	}
	public void ReversePressed()
	{
		
	}
	public void ReverseRelease()
	{
		
	}

	public void BreakPressed()
	{
		
	}

	public void BreakReleased()
	{
		
	}
	public void LeftTurn()
	{
	
	}
	public void RightTurn()
	{
	
	}
	public void Turnreleased()
	{
		
	}
	public void Restart()
	{
		// Application.loadedLevel is the current scene's build index, so this rebuilds every
		// object in that scene; Time.timeScale is global and is not changed here.
		Application.LoadLevel(Application.loadedLevel);
	}
}

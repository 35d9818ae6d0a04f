/*
 * While enabled, answers MiniMapTargetEvent by activating the first child of the vehicle's child
 * named VMapPoint.
 */
using UnityEngine;

public class MiniMapManager : MonoBehaviour {

	void OnEnable () {
		EventManager.MiniMapTargetEvent+=setTarget;
	}

	void OnDisable()
	{
		EventManager.MiniMapTargetEvent-=setTarget;
	}

	void setTarget(GameObject vehicle)
	{
		vehicle.transform.Find ("VMapPoint").transform.GetChild (0).gameObject.SetActive (true);
	}
}

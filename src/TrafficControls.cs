/*
 * Drives a traffic vehicle: it spins its wheel children on a repeating invoke, stops and honks
 * while a Creature-rooted collider is in its trigger and resumes at speed 3.5 on exit, plays the
 * crash sound on its first Street contact, and disables its audio sources when StopSoundsEvent
 * reports sound off.
 */
using UnityEngine;

public class TrafficControls : MonoBehaviour
{
	public AudioSource horn;
	public AudioSource CrashSound;
	public GameObject wheels;
	public float wheelRotationSpeed;
    bool isSoundDone;

    void OnEnable()
    {
        EventManager.StopSoundsEvent += CheckSound;
    }

    void OnDisable()
    {
        EventManager.StopSoundsEvent -= CheckSound;
    }

    private void CheckSound(bool isActive)
    {
        // true from StopSoundsEvent means sound is off, so both sources are disabled.
        horn.enabled = !isActive;
        CrashSound.enabled = !isActive;
    }
    void Start()
	{
		InvokeRepeating ("WheelRotate", 0, 0.001f);
	}

	void WheelRotate ()
	{
		for (int i = 0; i < wheels.transform.childCount; i++) {
			// Each call turns every direct child of wheels by -wheelRotationSpeed degrees around
			// its local X axis.
			wheels.transform.GetChild (i).transform.Rotate (-wheelRotationSpeed, 0, 0);
		}
	}

	void OnTriggerEnter (Collider coll)
	{
		Debug.Log ("trigger enter : " + coll.transform.root.name);
		if (coll.transform.root.tag.Equals ("Creature")) {
			GetComponent<SWS.navMove> ().ChangeSpeed (0);
			horn.Play ();
		}
		// isSoundDone is never cleared, so the crash sound plays at most once per vehicle
		// instance.
		if (coll.gameObject.tag == "Street" && !isSoundDone) {
			CrashSound.Play ();
			isSoundDone = true;
		}
	}

	void OnTriggerExit (Collider coll)
	{
		Debug.Log ("trigger exit : " + coll.transform.root.name);
		if (coll.transform.root.tag.Equals ("Creature")) {
			GetComponent<SWS.navMove> ().ChangeSpeed (3.5f);
           
        }
	}

}

/*
 * Drives a NavMesh agent that chases a target and shoots at any "Creature" or "Player" inside its
 * trigger. It can also die when a "Player" or "Creature" collides with it. The trigger callbacks
 * set target and isEnter, and Update reads both each frame to choose between the running and
 * attacking animator flags. While attacking, it fires a raycast at a fixed interval, and each
 * qualifying hit passes damage to UIManager. When the object is tagged "Human" and
 * shared.instance.IsAttacking is true, a collision kills it, adds to the shared human kill count
 * and asks LevelManager to check for completion. StopSoundsEvent from EventManager turns its
 * AudioSource on or off.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyAi : MonoBehaviour {

	NavMeshAgent agent;
	public GameObject target;
	Animator anim;
	public float fireRate = 0.5f;
	/// <summary>
	/// nextFire holds the Time.time after which the next shot may fire; it starts at 0, so the
	/// first attacking frame fires at once.
	/// </summary>
	float nextFire;
	public AudioSource audioSource;
	public AudioClip firesound, deathsound;
	RaycastHit hit;
	public Transform firePoint;
	public GameObject MuzzleFlash;
	/// <summary>
	/// Only bit 21 is set, so the raycast reports colliders on layer 21 alone.
	/// </summary>
	int layermask = 1 << 21;
	/// <summary>
	/// OnTriggerEnter sets this and OnTriggerExit clears it; Update runs the attack branch only
	/// while it is true.
	/// </summary>
	bool isEnter;
	void OnEnable()
	{
		EventManager.StopSoundsEvent += CheckSound;
	}
	void OnDisable()
	{
		EventManager.StopSoundsEvent -= CheckSound;
	}
	/// <summary>
	/// A true argument disables the AudioSource and false enables it again.
	/// </summary>
	void CheckSound(bool isActive)
	{
		audioSource.enabled=!isActive;
	}
	// Use this for initialization
	void Start () {

		agent = GetComponent<NavMeshAgent> ();
		anim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Nothing moves until a target is assigned in the Inspector or by OnTriggerEnter.
		if (target == null)
			return;
		// The destination is reissued every frame so the path follows a moving target.
		agent.SetDestination (target.transform.position);
		if(!agent.isStopped)
		{
			anim.SetBool ("Attack", false);
			anim.SetBool ("Walk", false);
			anim.SetBool ("Run", true);
			anim.SetBool ("Idle", false);
		}
		if(!shared.instance.IsAttacking && target != null)
		{

			transform.LookAt (target.transform.root.position);
		}
		if(isEnter)
		{
			anim.SetBool ("Attack", true);
			anim.SetBool ("Walk", false);
			anim.SetBool ("Run", false);
			anim.SetBool ("Idle", true);

			// With fireRate 0.5, a shot at Time.time 3.0 sets nextFire to 3.5; frames before then
			// take the else branch and hide the muzzle flash.
			if (Time.time > nextFire) {
				Debug.Log ("firing here ");
				nextFire = Time.time + fireRate;

				// No distance limit; the layermask keeps colliders on other layers out of the line of
				// fire. The direction's length of 100 does not limit range.
				if (Physics.Raycast (firePoint.position, firePoint.transform.TransformDirection (Vector3.forward) * 100, out hit, Mathf.Infinity, layermask)) {

					Debug.Log ("hit collider : " + hit.collider.tag);
					// A ray that hits any other tag plays no sound, shows no flash and does no
					// damage, although the fire timer has already advanced.
					if (hit.collider.tag == "Creature" || hit.collider.tag == "Player") {

						audioSource.PlayOneShot (firesound);
						MuzzleFlash.SetActive (true);
						UIManager.instance.SetDinoHealth (0.03f);
					}
				}
			} else {
				MuzzleFlash.SetActive (false);
			}
		}
	}
	void OnCollisionEnter(Collision coll)
	{
		if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "Creature") {
			// Only objects tagged "Human" die this way, and only while the shared attacking flag
			// is set.
			if(shared.instance.IsAttacking && tag=="Human")
			{

				GetComponent<Animator> ().SetBool ("Death", true);
				Invoke ("DeathAnim", 0.1f);
				GetComponent<AudioSource> ().clip = deathsound;
				GetComponent<AudioSource> ().Play ();
				// Retagging makes the tag check fail for any later collision during the 1.5 s
				// before destruction, so one death is counted once.
				this.tag = "Untagged";
				Destroy (gameObject, 1.5f);
				Debug.Log ("human count : " + AICharacterControl._humanCount);
				// The count stops at the level's HumanCount: with HumanCount 3 and _humanCount
				// already 3, a further death is not counted.
				if (AICharacterControl._humanCount < LevelManager.instance.HumanCount) {
					AICharacterControl._humanCount++;
					LevelManager.levelTasks++;
					LevelManager.instance.CheckLevelComplete ();
					UIManager.instance.AddTarget ();
					UIManager.instance.AddCityTargets (ObjectTypes.human, AICharacterControl._humanCount, LevelManager.instance.HumanCount);
				}

			}
		}
	}
	/// <summary>
	/// 0.1 s into the death the guard stops while the death animation plays.
	/// </summary>
	void DeathAnim()
	{
		agent.isStopped = true;
		enabled = false;
	}
	/// <summary>
	/// Any Creature or Player that enters replaces the previous target.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		Debug.Log ("enemy ai trigger : " + other.gameObject.name);
		if (other.gameObject.tag == "Creature" || other.gameObject.tag == "Player") {
			isEnter = true;
			target = other.gameObject;
		}
	}

	void OnTriggerExit(Collider other)
	{
		// Leaving clears isEnter but keeps target, so Update goes on chasing it and sets the Run
		// flag again while the agent is not stopped.
		if (other.gameObject.tag == "Creature" || other.gameObject.tag == "Player") {
			isEnter = false;
			anim.SetBool ("Attack", false);
			anim.SetBool ("Walk", false);
			anim.SetBool ("Run", false);
			anim.SetBool ("Idle", true);
		}
	}

	public void SetTarget()
	{
		if (!target)
			return;
	}
}

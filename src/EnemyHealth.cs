/*
 * Tracks an enemy's hit points on a UI slider. Each Damaged call removes 10 points. The first call
 * that brings health to zero or below plays the death animation and destroys the object after 2
 * seconds; isDead blocks repeats.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealth : MonoBehaviour {
	public Slider healthSlider;
	public float enemyHealth;
	public bool isDead;
	Animator anim;
	public AudioClip deathSound;
	// Use this for initialization
	void Start () {

		healthSlider.maxValue = enemyHealth;
		healthSlider.value = healthSlider.maxValue;
		anim = GetComponent<Animator> ();
	}
	public void Damaged()
	{

		enemyHealth -= 10;
		healthSlider.value = enemyHealth;
		GetComponent<EnemyAi>().SetTarget();
		if (!isDead && enemyHealth <= 0) {

			isDead = true;
			anim.SetBool ("Death",true);

			Destroy (gameObject, 2f);
		}
	}
}

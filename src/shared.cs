using UnityEngine;

/// <summary>
/// On the creature; its attack sets IsAttacking, which the guards read through instance.
/// </summary>
public class shared : MonoBehaviour {

	public static shared instance = null;
	public bool IsAttacking;

	void Awake()
	{
		instance = this;
	}
}

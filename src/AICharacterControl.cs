using UnityEngine;

public class AICharacterControl : MonoBehaviour {

	/// <summary>
	/// Guards killed in this level.
	/// </summary>
	public static int _humanCount;
}

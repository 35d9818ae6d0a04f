/*
 * Declares a MonoBehaviour with no members, so the component adds no behaviour.
 */
using UnityEngine;

public class SoundReference : MonoBehaviour {

}

/*
 * While enabled, subscribes SetTarget to MiniMapTargetEvent; the handler does nothing with the
 * target it receives.
 */
using UnityEngine;

public class MapManager : MonoBehaviour
{

    void OnEnable()
    {
        EventManager.MiniMapTargetEvent += SetTarget;
    }

    void OnDisable()
    {
        EventManager.MiniMapTargetEvent -= SetTarget;
    }

    void SetTarget(GameObject target)
    {

    }
}

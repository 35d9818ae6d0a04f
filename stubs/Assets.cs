// Stand-ins for two Asset Store packages: DOTween (DG.Tweening), which the scripts import and never use,
// and Simple Waypoint System (SWS), of whose navMove mover the scripts only change the speed.
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween { }
}

namespace SWS
{
    public class navMove : MonoBehaviour
    {
        public float speed;

        public void ChangeSpeed(float value)
        {
            speed = value;
        }
    }
}

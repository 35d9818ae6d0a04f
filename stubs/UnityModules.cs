// Stand-in for Unity's audio, animation, camera, physics, UI, navigation and scene modules, with only
// the members that the scripts, the start and the tests use. Nothing is drawn or heard: a one-shot
// sound prints its clip's name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public void Play() => isPlaying = enabled;
        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip oneShot)
        {
            if (enabled) Console.WriteLine("sound " + oneShot.name);
        }
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, bool> Bools = new Dictionary<string, bool>();
        /// <summary>What the scene's controller gives: the current state's length.</summary>
        public float stateLength;

        public void SetBool(string name, bool value) => Bools[name] = value;
        public bool GetBool(string name) => Bools.TryGetValue(name, out var v) && v;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = stateLength };
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f, fieldOfView = 60f;
    }

    /// <summary>A sphere of radius around its object's position.</summary>
    public class Collider : Component
    {
        public float radius = 1f;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest active collider on the ray whose object's layer is in layerMask, leaving out
        /// one that holds the origin.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            var d = direction.normalized;
            foreach (var c in Engine.Live<Collider>())
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
                var to = c.transform.position - origin;
                float along = Vector3.Dot(to, d), off = (to - d * along).magnitude;
                if (to.magnitude <= c.radius || along < 0 || off > c.radius) continue;
                float distance = along - MathF.Sqrt(c.radius * c.radius - off * off);
                if (distance > maxDistance) continue;
                maxDistance = distance;
                hitInfo.collider = c;
            }
            return hitInfo.collider != null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Slider : Behaviour
    {
        float current;
        public float maxValue = 1f;
        public float value { get => current; set => current = Math.Clamp(value, 0f, maxValue); }
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks its object straight toward the destination at speed, up to stoppingDistance.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3? destination;
        public float speed = 3.5f, stoppingDistance;
        public bool isStopped;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (isStopped || destination == null) return;
            var to = destination.Value - transform.position;
            float step = Math.Min(speed * Time.deltaTime, to.magnitude - stoppingDistance);
            if (step > 0) transform.position = transform.position + to.normalized * step;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.Scene };
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}

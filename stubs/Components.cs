// Stand-in for the game engine's built-in components: colliders, the character controller, the
// camera, the navmesh agent and the animator, each doing the plain version of its job.
using System.Collections.Generic;

namespace UnityEngine
{
    // Every collider is a sphere of its radius around its object.
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class SphereCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion)
        {
            if (enabled)
            {
                transform.position = transform.position + motion;
            }
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    // A perspective camera, found by the tag MainCamera.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2) * v.z;
            return new Vector3(0.5f + v.x / (h * Screen.width / Screen.height) / 2, 0.5f + v.y / h / 2, v.z);
        }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash;
        public float normalizedTime;
    }

    // The stand-in's own: a state that a recipe gives an animator. It starts when its bool is true
    // or its trigger is set; from names the states it may cut short, and events are sent to the
    // object's scripts at their normalized times.
    public class AnimatorState
    {
        public string name;
        public float length;
        public bool loop;
        public bool trigger;
        public bool hold;
        public string from;
        public Dictionary<float, string> events = new Dictionary<float, string>();

        public AnimatorState(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        // The stand-in's own: the states, the first wanted one winning.
        public List<AnimatorState> states = new List<AnimatorState>();
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        static AnimatorState idle = new AnimatorState("Idle", 1) { loop = true };
        AnimatorState current = idle;
        float time;

        public static int StringToHash(string name)
        {
            int h = 0;
            foreach (char c in name)
            {
                h = h * 31 + c;
            }
            return h;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { fullPathHash = StringToHash("Base Layer." + current.name), normalizedTime = time };
        }

        internal override void Tick(float dt)
        {
            float before = time;
            time += dt * speed / current.length;
            foreach (KeyValuePair<float, string> e in current.events)
            {
                for (int k = (int)before; k <= (int)time && (k == 0 || current.loop); k++)
                {
                    if (before < k + e.Key && k + e.Key <= time)
                    {
                        gameObject.SendMessage(e.Value);
                    }
                }
            }
            bool ended = !current.loop && !current.hold && time >= 1;
            AnimatorState want = states.Find(s => parameters.GetValueOrDefault(s.name) && (s.from == null || s.from == current.name));
            bool cut = want != null && (want.trigger || want.from != null);
            if ((want ?? idle) != current && (current.loop || ended || cut) || want == current && ended)
            {
                current = want ?? idle;
                time = 0;
                if (current.trigger)
                {
                    parameters[current.name] = false;
                }
            }
        }
    }
}

namespace UnityEngine.AI
{
    // Walks straight toward its destination at its speed, facing the way it goes.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float height = 2;
        Vector3 target;
        bool moving;

        public Vector3 destination
        {
            get { return target; }
            set
            {
                target = value;
                moving = true;
            }
        }

        public void ResetPath()
        {
            moving = false;
        }

        internal override void Tick(float dt)
        {
            Vector3 to = target - transform.position;
            to.y = 0;
            if (!moving || to.magnitude == 0)
            {
                return;
            }
            transform.rotation = Quaternion.LookRotation(to);
            transform.position = to.magnitude <= speed * dt ? target : transform.position + to.normalized * (speed * dt);
        }
    }
}

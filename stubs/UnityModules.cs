// Stand-in for Unity's modules that the scripts name: UnityEngine.UI, UnityEngine.Events,
// UnityEngine.SceneManagement and UnityEngine.AI, with only the members that they call.
using System.Collections.Generic;
using StandIn;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(call => call());
    }
}

namespace UnityEngine.SceneManagement
{
    // The scene loads at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}

namespace UnityEngine.AI
{
    // No navigation mesh: each frame an enabled agent walks straight toward its destination at its
    // speed and faces the way it goes.
    public class NavMeshAgent : Behaviour
    {
        public float speed;
        Vector3 target;
        bool hasTarget;

        public Vector3 destination
        {
            get => target;
            set
            {
                target = value;
                hasTarget = true;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            hasTarget = false;
            return true;
        }

        void Update()
        {
            if (!hasTarget)
            {
                return;
            }
            Vector3 step = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime) - transform.position;
            if (step.sqrMagnitude > 0f)
            {
                transform.rotation = Quaternion.LookRotation(new Vector3(step.x, 0f, step.z));
                transform.position = transform.position + step;
            }
        }
    }
}

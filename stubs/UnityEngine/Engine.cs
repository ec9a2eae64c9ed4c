// Stands in for the Unity engine's player loop: not Unity, only the frame that the game's scripts rely on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<MonoBehaviour> awake = new HashSet<MonoBehaviour>();
        static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        static HashSet<(CircleCollider2D, CircleCollider2D)> contacts = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static void RunFrame()
        {
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // Awake and Start run at the next RunFrame for objects made since the last one; Unity
            // calls Awake as soon as an active object is created.
            var fresh = Live<MonoBehaviour>().Where(b => !awake.Contains(b)).ToList();
            foreach (var behaviour in fresh)
            {
                awake.Add(behaviour);
                Send(behaviour, "Awake");
            }
            fresh.ForEach(behaviour => Send(behaviour, "Start"));
            if (Time.timeScale > 0)
            {
                SendAll("FixedUpdate");
                foreach (var body in Live<Rigidbody2D>())
                {
                    // Bodies only drift by velocity: solid colliders pass through each other here,
                    // where Unity's physics would push them apart.
                    body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
                }
                Contacts();
            }
            SendAll("Update");
            SendAll("LateUpdate");
            var due = destroys.Where(d => d.time <= Time.time).ToList();
            destroys.RemoveAll(due.Contains);
            foreach (var (target, _) in due)
            {
                if (target is GameObject gameObject && gameObject)
                {
                    foreach (var part in gameObject.Hierarchy().ToList())
                    {
                        part.components.ForEach(End);
                        End(part);
                        objects.Remove(part);
                    }
                }
                else if (target is Component component && component)
                {
                    End(component);
                    component.gameObject.components.Remove(component);
                }
            }
            Input.EndFrame();
        }

        internal static List<T> Live<T>()
        {
            return objects.Where(o => o.inScene && o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();
        }

        internal static void Destroy(Object target, float delay) => destroys.Add((target, Time.time + delay));

        internal static void Clear()
        {
            foreach (var gameObject in objects.ToList())
            {
                gameObject.components.ForEach(End);
                End(gameObject);
            }
            objects.Clear();
            destroys.Clear();
            contacts.Clear();
        }

        static void End(Object target)
        {
            if (target is MonoBehaviour behaviour && awake.Remove(behaviour))
            {
                Send(behaviour, "OnDestroy");
            }
            target.destroyed = true;
        }

        static void SendAll(string message)
        {
            foreach (var behaviour in Live<MonoBehaviour>().Where(awake.Contains))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, message);
                }
            }
        }

        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void Contacts()
        {
            var colliders = Live<CircleCollider2D>();
            var touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    // Any two overlapping circles get messages in this stub; Unity sends contact
                    // messages only when at least one of the pair has a Rigidbody2D.
                    if (Vector2.Distance(pair.Item1.transform.position, pair.Item2.transform.position) < pair.Item1.radius + pair.Item2.radius)
                    {
                        touching.Add(pair);
                        if (!contacts.Contains(pair))
                        {
                            Touch(pair.Item1, pair.Item2, "Enter");
                        }
                    }
                }
            }
            foreach (var (a, b) in contacts.Where(p => !touching.Contains(p) && colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
            {
                Touch(a, b, "Exit");
            }
            contacts = touching;
        }

        static void Touch(CircleCollider2D a, CircleCollider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().Where(awake.Contains).ToList())
                {
                    if (trigger)
                    {
                        Send(behaviour, "OnTrigger" + phase + "2D", other);
                    }
                    else
                    {
                        Send(behaviour, "OnCollision" + phase + "2D", new Collision2D(other.gameObject));
                    }
                }
            }
        }
    }
}

// Stand-in for the Unity engine: objects, components, coroutines and the player loop that a host
// drives frame by frame. Only what the game's scripts call, plus the host's side of the loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class GameObject {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) {
            this.name = name;
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value) {
            activeSelf = value;
        }

        public static GameObject Find(string name) {
            return all.Find(o => o.activeSelf && o.name == name);
        }

        /// <summary>Calls the named method, private ones included, on every component that has it.</summary>
        public void SendMessage(string methodName) {
            foreach (Component component in components.ToList()) {
                Engine.Call(component, methodName);
            }
        }
    }

    public class Component {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component {
        internal bool started;
        internal readonly List<Routine> routines = new List<Routine>();

        /// <summary>Runs the named IEnumerator method at once up to its first yield.</summary>
        public void StartCoroutine(string methodName) {
            Routine routine = new Routine { name = methodName, body = (IEnumerator)Engine.Call(this, methodName) };
            routines.Add(routine);
            routine.Step();
        }

        public void StopCoroutine(string methodName) {
            foreach (Routine routine in routines.Where(r => r.name == methodName)) {
                routine.stopped = true;
            }
            routines.RemoveAll(r => r.stopped);
        }
    }

    internal class Routine {
        public string name;
        public IEnumerator body;
        public float wakeAt;
        public bool stopped;

        /// <summary>Runs to the next yield; false once the method has ended or was stopped.</summary>
        public bool Step() {
            if (stopped || !body.MoveNext()) {
                return false;
            }
            // yield return null resumes on the next frame.
            wakeAt = Engine.time + (body.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
            return true;
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    /// <summary>The host's side of the player loop.</summary>
    public static class Engine {
        /// <summary>Game time in seconds since the scene was loaded.</summary>
        public static float time { get; private set; }

        /// <summary>Drops every object, the fed input, the page calls and the game time, for a new scene.</summary>
        public static void Reset() {
            GameObject.all.Clear();
            Input.Clear();
            Application.pageCalls.Clear();
            time = 0;
        }

        /// <summary>
        /// One frame: Start once on each new script of an active object, then Update on every script of
        /// an active object, then the coroutines that are due. Fed input counts for this frame only.
        /// </summary>
        public static void Frame() {
            time += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started)) {
                script.started = true;
                Call(script, "Start");
            }
            foreach (MonoBehaviour script in Scripts()) {
                Call(script, "Update");
            }
            foreach (MonoBehaviour script in GameObject.all.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList()) {
                foreach (Routine routine in script.routines.ToList()) {
                    if (!routine.stopped && routine.wakeAt <= time + 0.0001f && !routine.Step()) {
                        script.routines.Remove(routine);
                    }
                }
            }
            Input.Clear();
        }

        static List<MonoBehaviour> Scripts() {
            return GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        internal static object Call(object target, string methodName) {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            return method == null ? null : method.Invoke(target, null);
        }
    }
}

// Stand-in for the engine: its host side, the player's loop that the engine runs around the
// scripts. It runs frames, clicks buttons, presses the mouse, loads scenes from builders registered
// by name and describes the screen as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Builders of the scenes that SceneManager.LoadScene loads, by name.
        /// </summary>
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Task> tasks = new List<Task>();
        internal static decimal time;

        /// <summary>
        /// Set by Application.Quit.
        /// </summary>
        public static bool quit { get; internal set; }

        /// <summary>
        /// An invoke when method is set, else a coroutine; due in scaled seconds.
        /// </summary>
        internal class Task
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public decimal due;
            public decimal rate;
        }

        /// <summary>
        /// A GameObject outside the scene, to be instantiated.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            roots.Remove(prefab);
            return prefab;
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            List<MonoBehaviour> behaviours = Active(roots).SelectMany(found => found.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started == false && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            time += (decimal)Time.deltaTime;
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            Input.pressed = false;
            foreach (Task task in tasks.ToArray())
            {
                // A coroutine of an inactive object stays in the list and resumes once the object
                // is active again. Unity stops all coroutines of a GameObject when it is
                // deactivated.
                if (task.due <= time && task.owner.gameObject.activeInHierarchy)
                {
                    if (task.method == null)
                    {
                        Resume(task);
                    }
                    else
                    {
                        task.due += task.rate;
                        Call(task.owner, task.method);
                    }
                }
            }
        }

        public static void Click(string name)
        {
            GameObject button = Active(roots).FirstOrDefault(found => found.name == name && found.GetComponent<Button>() != null);
            if (button == null)
            {
                Console.Error.WriteLine("No active button " + name);
                return;
            }
            Guard(button.GetComponent<Button>().onClick.Invoke);
        }

        /// <summary>
        /// The left mouse button goes down at these screen pixels for the next frame.
        /// </summary>
        public static void Press(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y);
            Input.pressed = true;
        }

        public static string Describe()
        {
            StringBuilder screen = new StringBuilder();
            foreach (GameObject root in roots.Where(found => found.activeSelf))
            {
                Describe(root, "", screen);
            }
            return screen.ToString();
        }

        static void Describe(GameObject shown, string indent, StringBuilder screen)
        {
            screen.Append(indent + shown.name);
            if (indent.Length == 0)
            {
                screen.Append(" at " + shown.transform.position);
            }
            Text text = shown.GetComponent<Text>();
            if (text != null)
            {
                screen.Append(" \"" + text.text + "\" " + text.color);
            }
            SpriteRenderer renderer = shown.GetComponent<SpriteRenderer>();
            if (renderer != null)
            {
                screen.Append(" sprite " + renderer.sprite?.name + " " + renderer.color);
            }
            if (shown.transform.localScale.Equals(new Vector3(1f, 1f, 1f)) == false)
            {
                screen.Append(" scale " + shown.transform.localScale);
            }
            screen.AppendLine();
            foreach (Transform child in shown.transform.children.Where(found => found.gameObject.activeSelf))
            {
                Describe(child.gameObject, indent + "  ", screen);
            }
        }

        /// <summary>
        /// The scene is replaced at once: all roots and pending tasks are dropped and the builder
        /// runs. Unity's LoadScene finishes only on the next frame.
        /// </summary>
        internal static void Load(string sceneName)
        {
            roots.Clear();
            tasks.Clear();
            scenes[sceneName]();
        }

        internal static List<GameObject> Active(IEnumerable<GameObject> objects)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject gameObject in objects.Where(active => active.activeSelf))
            {
                found.Add(gameObject);
                found.AddRange(Active(gameObject.transform.children.Select(child => child.gameObject)));
            }
            return found;
        }

        /// <summary>
        /// Copies the whole hierarchy with its components; a copied field that points into the
        /// original hierarchy points at the copy. Awake then runs on the copy's scripts.
        /// </summary>
        internal static GameObject Instantiate(GameObject original, Transform parent, Vector3 position)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, copies);
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent);
            copy.transform.position = position;
            foreach (MonoBehaviour behaviour in copies.Values.OfType<MonoBehaviour>())
            {
                for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(behaviour);
                        if (value is Array array)
                        {
                            Array elements = (Array)array.Clone();
                            for (int i = 0; i < elements.Length; i++)
                            {
                                elements.SetValue(Copied(elements.GetValue(i), copies), i);
                            }
                            field.SetValue(behaviour, elements);
                        }
                        else
                        {
                            field.SetValue(behaviour, Copied(value, copies));
                        }
                    }
                }
            }
            foreach (GameObject woken in Active(new[] { copy }))
            {
                foreach (MonoBehaviour behaviour in woken.components.OfType<MonoBehaviour>())
                {
                    Call(behaviour, "Awake");
                }
            }
            return copy;
        }

        static object Copied(object value, Dictionary<Object, Object> copies)
        {
            return value is Object original && copies.ContainsKey(original) ? copies[original] : value;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(found => found is Transform == false))
            {
                // MemberwiseClone copies every field, including private non-serialized ones, which
                // Unity's Instantiate leaves at their defaults.
                Component clone = component.Clone(copy);
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copies).transform.SetParent(copy.transform);
            }
            return copy;
        }

        internal static void Resume(Task task)
        {
            bool running = false;
            Guard(() => running = task.routine.MoveNext());
            if (running)
            {
                WaitForSeconds wait = task.routine.Current as WaitForSeconds;
                // A yield of null or any other non-WaitForSeconds value makes the task due now. A
                // routine started in Start or Update therefore resumes again in the same frame's
                // task pass, whereas Unity resumes it on the next frame.
                task.due = time + (decimal)(wait == null ? 0f : wait.seconds);
            }
            else
            {
                tasks.Remove(task);
            }
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found != null)
            {
                Guard(() => found.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null));
            }
        }

        /// <summary>
        /// As the engine does, an exception from a script is written out and the loop goes on.
        /// </summary>
        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine(exception);
            }
        }
    }
}

// A plain stand-in for the Unity engine, written for this project: Unity's own loop, with its scenes, clicks and screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Does the Unity player's part: keeps the scenes, runs the frames, hands on clicks and prints the screen as text.
    /// Nothing renders, plays or waits for real.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// The objects of the active scene.
        /// </summary>
        internal static List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// The scene that SceneManager.LoadScene asked for, loaded at the end of the frame.
        /// </summary>
        internal static string pending;

        private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        /// <summary>
        /// The name of the active scene.
        /// </summary>
        public static string scene;

        /// <summary>
        /// True once the game has quit.
        /// </summary>
        public static bool quit;

        /// <summary>
        /// Starts a run of the game: no scene yet, and the saved PlayerPrefs read anew.
        /// </summary>
        public static void start()
        {
            scenes.Clear();
            objects = new List<GameObject>();
            scene = null;
            pending = null;
            quit = false;
            Time.now = 0;
            PlayerPrefs.load();
        }

        /// <summary>
        /// Registers a scene by its name with the code that lays it out.
        /// </summary>
        public static void addScene(string name, Action layout)
        {
            scenes[name] = layout;
        }

        /// <summary>
        /// Drops the active scene's objects and lays out the scene of that name or path.
        /// </summary>
        public static void load(string name)
        {
            scene = name.Substring(name.LastIndexOf('/') + 1);
            pending = null;
            objects = new List<GameObject>();
            started.Clear();
            scenes[scene]();
        }

        /// <summary>
        /// Runs one frame: Start once for each new script, then Update for each enabled one, then the scene switch.
        /// </summary>
        public static void frame()
        {
            startScripts();
            foreach (MonoBehaviour script in scripts().Where(started.Contains))
            {
                call(script, "Update");
            }
            Time.now += Time.deltaTime;
            while (pending != null)
            {
                load(pending);
                startScripts();
            }
            PlayerPrefs.save();
        }

        /// <summary>
        /// Runs frames for that much game time, or until the game quits.
        /// </summary>
        public static void wait(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / Time.deltaTime); i > 0 && !quit; i--)
            {
                frame();
            }
        }

        /// <summary>
        /// Clicks the object of that name, if its Text or Image is shown.
        /// </summary>
        /// <returns>Whether the object could be clicked.</returns>
        public static bool click(string name)
        {
            GameObject target = GameObject.Find(name);
            if (target == null || !target.components.OfType<Behaviour>().Any(shown => (shown is Text || shown is Image) && shown.enabled))
            {
                return false;
            }
            foreach (IPointerClickHandler handler in target.components.OfType<IPointerClickHandler>().ToList())
            {
                handler.OnPointerClick(new PointerEventData { pointerPress = target });
            }
            return true;
        }

        /// <summary>
        /// The screen as text: the scene, each shown Text and each shown sprite.
        /// </summary>
        public static string screen()
        {
            StringBuilder screen = new StringBuilder("== " + scene + " ==\n");
            foreach (GameObject gameObject in objects)
            {
                foreach (Component component in gameObject.components)
                {
                    if (component is Text text && text.enabled)
                    {
                        screen.AppendLine(gameObject.name + ": " + text.text);
                    }
                    Sprite sprite = component is Image image && image.enabled ? image.sprite : (component as SpriteRenderer)?.sprite;
                    if (sprite != null)
                    {
                        float scale = gameObject.GetComponent<RectTransform>()?.localScale.x ?? 1;
                        float alpha = (component as SpriteRenderer)?.color.a ?? 1;
                        screen.AppendLine(gameObject.name + ": [" + sprite.name + "]"
                            + (scale != 1 ? " x " + scale.ToString("0.##", CultureInfo.InvariantCulture) : "")
                            + (alpha != 1 ? " alpha " + alpha.ToString("0.##", CultureInfo.InvariantCulture) : ""));
                    }
                }
            }
            return screen.ToString();
        }

        private static List<MonoBehaviour> scripts()
        {
            return objects.SelectMany(gameObject => gameObject.components).OfType<MonoBehaviour>().Where(script => script.enabled).ToList();
        }

        private static void startScripts()
        {
            List<MonoBehaviour> waiting;
            while ((waiting = scripts().Where(script => !started.Contains(script)).ToList()).Count > 0)
            {
                foreach (MonoBehaviour script in waiting)
                {
                    started.Add(script);
                    call(script, "Start");
                }
            }
        }

        /// <summary>
        /// Calls a script's private Start or Update, as Unity does.
        /// </summary>
        private static void call(MonoBehaviour script, string method)
        {
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Switches to the scene of that name or path at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pending = sceneName;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public GameObject pointerPress;
    }
}

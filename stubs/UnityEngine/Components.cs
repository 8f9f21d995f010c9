// A plain stand-in for the Unity engine, written for this project: the components that the scripts use.
using System;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class RectTransform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Plays nothing: a sound prints a line and counts as playing for half a second of game time.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private float end = -1;

        public bool isPlaying
        {
            get { return Time.now < end; }
        }

        public void Play()
        {
            Console.WriteLine("(sound) " + gameObject.name);
            // Every sound counts as playing for half a second, whatever its clip. In Unity,
            // isPlaying lasts as long as the clip plays.
            end = Time.now + 0.5f;
        }
    }

    /// <summary>
    /// Animates nothing: a trigger prints a line.
    /// </summary>
    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
            Console.WriteLine("(animation) " + gameObject.name + ": " + name);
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
        public Sprite sprite;
    }
}

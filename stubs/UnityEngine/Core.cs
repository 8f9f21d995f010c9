// A plain stand-in for the Unity engine, written for this project: values, time, chance and logging.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity = new Quaternion();
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    /// <summary>
    /// A blank placeholder for a picture: it has only a name.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Each frame lasts the same 20 milliseconds of game time.
        /// </summary>
        public static float deltaTime
        {
            get { return 0.02f; }
        }

        /// <summary>
        /// Game time since the run started.
        /// </summary>
        internal static float now;
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        /// <summary>
        /// A number from min up to, but not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static float value
        {
            get { return (float)generator.NextDouble(); }
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        public static float Pow(float f, float p)
        {
            return (float)Math.Pow(f, p);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("(log) " + message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("(quit)");
            Engine.quit = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}

// Stand-in for the engine: values, math, time, input, the camera and sprites, with only the members
// the game's scripts call.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y) : this(x, y, 0f)
        {
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 way = new Vector3(target.x - current.x, target.y - current.y, target.z - current.z);
            float distance = (float)Math.Sqrt(way.x * way.x + way.y * way.y + way.z * way.z);
            if (distance <= maxDistanceDelta)
            {
                return target;
            }
            float step = maxDistanceDelta / distance;
            return new Vector3(current.x + way.x * step, current.y + way.y * step, current.z + way.z * step);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", this.x, this.y, this.z);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = 1f;
        }

        public static Color green => new Color(0f, 1f, 0f);

        public static Color red => new Color(1f, 0f, 0f);

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", this.r, this.g, this.b, this.a);
        }
    }

    public static class Mathf
    {
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }

        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }

    public static class Input
    {
        internal static bool pressed;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 can ever read as down here.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && pressed;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1280×720 here; Unity reports the real window size.
        /// </summary>
        public static int width => 1280;

        public static int height => 720;
    }

    public static class Application
    {
        public static void Quit()
        {
            Host.quit = true;
        }
    }

    /// <summary>
    /// An orthographic camera: orthographicSize is half the height of the world it shows.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize { get; set; } = 5f;

        /// <summary>
        /// The first active object with a Camera is taken, whereas Unity's Camera.main looks for an
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Host.Active(Host.roots).Select(found => found.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);

        /// <summary>
        /// This always maps as an unrotated orthographic camera; Unity uses the camera's actual
        /// projection and rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float height = 2f * this.orthographicSize;
            float width = height * Screen.width / Screen.height;
            Vector3 center = this.transform.position;
            return new Vector3(center.x + (position.x / Screen.width - 0.5f) * width, center.y + (position.y / Screen.height - 0.5f) * height, center.z + position.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f);

        public Sprite sprite { get; set; }
    }

    public class Sprite : Object
    {
    }
}

// Stand-in for the Unity engine's runtime services and components (UnityEngine and its UI,
// SceneManagement and EventSystems parts): time, input, saved settings, colliders, sound, animation
// and UI state, kept in memory and printed where a player would see or hear them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    /// <summary>Answers the state that the host set.</summary>
    public static class Input
    {
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool touching;
        public static Vector3 mousePosition;

        public static bool GetButton(string name) => buttons.Contains(name);
        public static float GetAxisRaw(string name) => axes.TryGetValue(name, out var v) ? v : 0;
        public static bool GetMouseButton(int button) => button == 0 && touching;
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    /// <summary>Kept in memory for the process.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("Open URL " + url);

        public static void Quit()
        {
            Console.WriteLine("Application quit");
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>A box around its object, with the centre and size the host set.</summary>
    public class Collider : Component
    {
        public Vector3 center, size = new Vector3(1, 1, 1);
        internal virtual Vector3 Size => size;

        internal bool Overlaps(Collider o)
        {
            var d = transform.position + center - o.transform.position - o.center;
            var s = (Size + o.Size) * 0.5f;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }
    }

    /// <summary>A collider whose box comes from radius, height and centre; the floor is at y 0.</summary>
    public class CharacterController : Collider
    {
        public float height = 2, radius = 0.5f;
        public bool isGrounded;
        internal override Vector3 Size => new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius);

        public void Move(Vector3 motion)
        {
            var p = transform.position + motion;
            isGrounded = p.y <= 0;
            if (isGrounded) p.y = 0;
            transform.position = p;
        }
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }
    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => Console.WriteLine("Sound play " + clip?.name);
        public void Stop() => Console.WriteLine("Sound stop " + clip?.name);
        public void PlayOneShot(AudioClip c) => Console.WriteLine("Sound once " + c?.name);
    }

    /// <summary>Keeps the state it was last told to play.</summary>
    public class Animator : Behaviour
    {
        public string state;

        public void Play(string name) => state = name;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour { }

    public class Image : Behaviour
    {
        public Sprite overrideSprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built at the end of the frame.</summary>
        public static void LoadSceneAsync(string name) => Engine.pending = name;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public bool overUI;

        public bool IsPointerOverGameObject() => overUI;
    }
}

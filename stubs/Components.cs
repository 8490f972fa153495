// Stand-in for the Unity engine (UnityEngine), not Unity itself: the camera, a raycast on box
// colliders, 2D bodies that hold values (no simulation), sound and animation that write to the
// log, placeholder art, PlayerPrefs saved to PlayerPrefs.txt, and Application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Orthographic, size 5, on a 540 x 960 pixel screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 540, pixelHeight = 960;

        /// <summary>
        /// Returns the first active object with any Camera; Unity's Camera.main also needs the
        /// MainCamera tag.
        /// </summary>
        public static Camera main => Host.objects.Where(g => g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float halfWidth = orthographicSize * pixelWidth / pixelHeight;
            Vector3 at = transform.position;
            return new Vector3(at.x + (2 * p.x - 1) * halfWidth, at.y + (2 * p.y - 1) * orthographicSize, at.z + p.z);
        }

        public Ray ScreenPointToRay(Vector3 p) =>
            new Ray(ViewportToWorldPoint(new Vector3(p.x / pixelWidth, p.y / pixelHeight)), new Vector3(0, 0, 1));
    }

    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        /// <summary>Hits the nearest box, of an active object on a layer in the mask, where the ray enters its face that looks at the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            bool hit = false;
            foreach (GameObject g in Host.objects.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0))
            {
                BoxCollider box = g.GetComponent<BoxCollider>();
                if (box == null || ray.direction.z == 0) continue;
                Vector3 c = g.transform.position, half = box.size * 0.5f;
                float t = (c.z - Math.Sign(ray.direction.z) * half.z - ray.origin.z) / ray.direction.z;
                Vector3 p = ray.origin + ray.direction * t;
                if (t >= 0 && t <= maxDistance && Math.Abs(p.x - c.x) <= half.x && Math.Abs(p.y - c.y) <= half.y)
                {
                    maxDistance = t;
                    hitInfo.point = p;
                    hit = true;
                }
            }
            return hit;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float gravityScale = 1;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Console.Error.WriteLine($"[sound] {name} plays {(clip ? clip.name : "nothing")}");
    }

    public class AnimatorControllerParameter
    {
        public string name;
    }

    public class Animator : Behaviour
    {
        public AnimatorControllerParameter[] parameters = new AnimatorControllerParameter[0];
        public List<string> firedTriggers = new List<string>();

        public void SetTrigger(string name)
        {
            firedTriggers.Add(name);
            Console.Error.WriteLine($"[animator] {this.name} trigger {name}");
        }
    }

    /// <summary>Saved as key=value lines in PlayerPrefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> saved;

        /// <summary>
        /// Only int values; every changed SetInt rewrites the file, whereas Unity writes on
        /// PlayerPrefs.Save or on quit.
        /// </summary>
        static Dictionary<string, int> Saved => saved ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Saved.TryGetValue(key, out int value) ? value : 0;
        public static bool HasKey(string key) => Saved.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            if (Saved.TryGetValue(key, out int old) && old == value) return;
            Saved[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Saved.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(FileName, Saved.Select(p => p.Key + "=" + p.Value));
    }

    public enum RuntimePlatform { WindowsEditor, LinuxPlayer, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Fixed to LinuxPlayer here; Unity reports the platform the game runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>The player setting, given by the host.</summary>
        public static string version = "";
    }
}

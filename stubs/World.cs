// Stand-in for Unity: camera, renderers, textures and sprites, 2D colliders and raycasts, animator,
// audio timing and Resources, as the game's scripts call them. Nothing is drawn and no sound is made.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // Orthographic, over Screen.width x Screen.height or its target texture.
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        public RenderTexture targetTexture { get; set; }

        public static Camera main
        {
            get { return Engine.components.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.tag == "MainCamera"); }
        }

        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        float HalfWidth { get { return orthographicSize * pixelWidth / pixelHeight; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x / pixelWidth * 2 - 1) * HalfWidth,
                               at.y + (position.y / pixelHeight * 2 - 1) * orthographicSize, at.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            return new Vector3(((position.x - at.x) / HalfWidth + 1) / 2 * pixelWidth,
                               ((position.y - at.y) / orthographicSize + 1) / 2 * pixelHeight, position.z - at.z);
        }

        /// <summary>
        /// Empty, unlike Unity's Render, so a target texture never receives a picture.
        /// </summary>
        public void Render() { }
    }

    public class Renderer : Component
    {
        Material ownMaterial;

        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } set { ownMaterial = value; } }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = string.Empty;
        public Color color { get; set; } = Color.white;
    }

    public sealed class Material : Object
    {
        internal Material() { }
        public Texture mainTexture { get; set; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // Would read from RenderTexture.active: nothing is rendered, so the picture stays blank.
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot is dropped, unlike Unity, which keeps it on the sprite.
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }

        internal abstract IEnumerable<Vector2> Shape();

        internal bool Live { get { return isActiveAndEnabled; } }

        // The axis-aligned world box around the transformed shape.
        internal void WorldBox(out Vector2 min, out Vector2 max)
        {
            Vector2[] corners = Shape().Select(p => (Vector2)transform.TransformPoint(p + offset)).ToArray();
            min = new Vector2(corners.Min(c => c.x), corners.Min(c => c.y));
            max = new Vector2(corners.Max(c => c.x), corners.Max(c => c.y));
        }

        /// <summary>
        /// Tests whether the two axis-aligned world boxes overlap at the moment of the call, while
        /// Unity reports the contacts found in the last physics step and uses the exact shapes.
        /// </summary>
        public bool IsTouching(Collider2D collider)
        {
            if (!Live || collider == null || !collider.Live) return false;
            WorldBox(out Vector2 min, out Vector2 max);
            collider.WorldBox(out Vector2 otherMin, out Vector2 otherMax);
            return min.x < otherMax.x && otherMin.x < max.x && min.y < otherMax.y && otherMin.y < max.y;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override IEnumerable<Vector2> Shape()
        {
            Vector2 h = size * 0.5f;
            return new[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(h.x, h.y), new Vector2(-h.x, h.y) };
        }
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        internal override IEnumerable<Vector2> Shape() { return points; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics2D
    {
        // The colliders whose world box the segment meets, nearest first.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity)
        {
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D collider in Engine.components.OfType<Collider2D>().Where(c => c.Live))
            {
                collider.WorldBox(out Vector2 min, out Vector2 max);
                // enter and exit count in lengths of direction, so hit distances and the distance
                // limit match Unity's only for a unit-length direction, which Unity normalizes
                // itself.
                float enter = 0, exit = distance;
                if (Slab(origin.x, direction.x, min.x, max.x, ref enter, ref exit) && Slab(origin.y, direction.y, min.y, max.y, ref enter, ref exit))
                    hits.Add(new RaycastHit2D { collider = collider, distance = enter });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static bool Slab(float start, float step, float min, float max, ref float enter, ref float exit)
        {
            if (step == 0) return start >= min && start <= max;
            float a = (min - start) / step, b = (max - start) / step;
            enter = Math.Max(enter, Math.Min(a, b));
            exit = Math.Min(exit, Math.Max(a, b));
            return enter <= exit;
        }
    }

    public struct AnimatorStateInfo
    {
        public int shortNameHash { get; internal set; }
    }

    // Keeps the triggers and bools set; no clips play, so it stays in its entry state.
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out bool value) && value; }
        public bool IsInTransition(int layerIndex) { return false; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { shortNameHash = StringToHash("Entry") };
        }

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (char c in name)
            {
                crc ^= (byte)c;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            return (int)~crc;
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    // Play makes isPlaying true until Stop or until its clip's length has passed (unless it loops);
    // with no clip nothing plays.
    public sealed class AudioSource : Behaviour
    {
        bool playing;
        double startTime;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool isPlaying { get { return playing && clip != null && (loop || Engine.time - startTime < clip.length); } }

        public void Play()
        {
            playing = clip != null;
            startTime = Engine.time;
        }

        public void Stop() { playing = false; }
    }

    // Reads the Resources folder copied beside the built game: a file gives its sprite, a folder every sprite in it.
    public static class Resources
    {
        static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string full = Path.Combine(Folder, path);
            string directory = Path.GetDirectoryName(full);
            IEnumerable<string> files = Directory.Exists(full) ? Directory.GetFiles(full).OrderBy(f => f)
                : Directory.Exists(directory) ? Directory.GetFiles(directory, Path.GetFileName(full) + ".*") : new string[0];
            return files.Where(f => f.EndsWith(".png", StringComparison.OrdinalIgnoreCase)).Select(LoadSprite).OfType<T>().ToArray();
        }

        static Sprite LoadSprite(string file)
        {
            byte[] png = File.ReadAllBytes(file);
            int width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
            int height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
            // Only the width and height are taken from the PNG header; unlike a sprite loaded by
            // Unity, the texture holds no pixels.
            Sprite sprite = Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
            sprite.name = Path.GetFileNameWithoutExtension(file);
            return sprite;
        }

        /// <summary>
        /// Frees nothing in this stub, unlike Unity.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
    }
}

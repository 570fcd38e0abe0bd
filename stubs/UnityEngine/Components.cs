// Stand-in for Unity's Animator, renderers, assets (Sprite, Material, Texture2D, TextAsset,
// AudioClip), TextMesh, LineRenderer, DistanceJoint2D, AudioSource, ParticleSystem, Camera and
// Gizmos: plain holders of the values the game sets and reads. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>No clips: parameters only. A trigger is a bool that stays set, as Unity's GetBool reports it.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1;
        public void SetTrigger(string name) { bools[name] = true; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var b) && b; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out var f) ? f : 0; }
    }

    public class Renderer : Component { public bool enabled = true; public Material material; }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public float startWidth = 1, endWidth = 1;
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }
    public class TextMesh : Component { public string text = ""; public Color color = Color.white; }
    public class DistanceJoint2D : Behaviour { public Vector2 connectedAnchor; }
    public class ParticleSystem : Component { }

    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class Material : Object { public Color color = Color.white; public Material(string name) { this.name = name; } }
    public class Texture2D : Object { public Texture2D(string name) { this.name = name; } }
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
    public class TextAsset : Object { public string text { get; } public TextAsset(string text) { this.text = text; } }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>Host: every clip played, in order.</summary>
        public List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
        public void Play() { played.Add(clip); }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { var go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); }
        }
        /// <summary>Screen units are world units, counted from the camera's position.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.position + new Vector3(p.x, p.y, 0); }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

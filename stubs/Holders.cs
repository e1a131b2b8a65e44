// Stand-in for the Unity engine's rendering, animation and GUI types (UnityEngine). Nothing is
// drawn or animated here: each is a plain holder of the state the scripts set, readable back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material current;
        public Material material { get { return current ?? (current = new Material("Default")); } set { current = value; } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>No particles are simulated here, so there are none to clear.</summary>
        public void Clear() { }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { bool value; return parameters.TryGetValue(name, out value) && value; }
        /// <summary>A trigger stays set until read back with GetBool, there being no state machine to take it.</summary>
        public void SetTrigger(string name) { parameters[name] = true; }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            Keyframe last = keys[0];
            foreach (Keyframe k in keys)
            {
                if (time <= k.time)
                    return k.time == last.time ? k.value : last.value + (k.value - last.value) * (time - last.time) / (k.time - last.time);
                last = k;
            }
            return last.value;
        }
    }

    public class Canvas : Behaviour { }

    public static class GUI
    {
        /// <summary>What was drawn last, as the screen would show it.</summary>
        public static Rect lastPosition;
        public static Texture lastTexture;
        public static void DrawTexture(Rect position, Texture image) { lastPosition = position; lastTexture = image; }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
        public static float ambientIntensity;
    }
}

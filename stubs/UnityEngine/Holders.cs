// Stand-in of the game engine: animation, rendering, lighting and sound components. There is no
// renderer and no sound here: each holds the values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>The state last asked for by Play.</summary>
        public string currentState;
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void Play(string stateName) { currentState = stateName; }
    }

    public class SkinnedMeshRenderer : Behaviour { }

    public enum LightShadows { None = 0, Soft = 2 }
    public enum LightRenderMode { Auto = 0, ForceVertex = 2 }

    public class Light : Behaviour
    {
        public LightShadows shadows = LightShadows.Soft;
        public LightRenderMode renderMode;
        public float intensity = 1;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute;
        /// <summary>What would sound now.</summary>
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component { }
    public class Sprite : Object { }
    public class Shader : Object { }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public int[] triangles;
        public Vector2[] uv, uv2;
    }

    public class Material : Object
    {
        public Shader shader;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material(Shader shader) { this.shader = shader; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0; }
    }

    public class RenderTexture : Object
    {
        public int width, height;
        /// <summary>The material last drawn into it.</summary>
        public Material drawnWith;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public static class Graphics
    {
        /// <summary>Nothing is drawn: the destination keeps the material it was drawn with.</summary>
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { dest.drawnWith = mat; }
    }
}

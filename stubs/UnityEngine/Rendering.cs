// Stand-in for Unity's renderers, materials, textures, sprites, cameras, flares, particles and
// audio: their state only.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Texture mainTexture;
        public Material(string name) { this.name = name; }
        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            mainTexture = source.mainTexture;
        }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string property, Color value) => colors[property] = value;
        public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : Color.white;
        public void SetTextureOffset(string property, Vector2 offset) => offsets[property] = offset;
        public Vector2 GetTextureOffset(string property) => offsets.TryGetValue(property, out Vector2 v) ? v : new Vector2(0, 0);
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        bool ownMaterial;
        // The renderer gets its own copy of its material on first use, as in Unity.
        public Material material
        {
            get
            {
                if (!ownMaterial && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }; ownMaterial = true; }
                return sharedMaterial;
            }
        }
        internal override void ResetState() { ownMaterial = false; }
    }

    public class MeshRenderer : Renderer { }

    public class Texture : Object { }
    public class Texture2D : Texture
    {
        public byte[] bytes;
    }
    public class Sprite : Object { }

    public class Camera : Behaviour { }
    public class FlareLayer : Behaviour { }
    public class LensFlare : Behaviour
    {
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Both do nothing here; Unity's Play starts emitting particles and Stop halts emission.
        /// </summary>
        public void Play() { }
        public void Stop() { }
    }

    public class AudioClip : Object { }

    public enum AudioRolloffMode { Linear }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, maxDistance = 500f;
        public bool loop;
        public AudioRolloffMode rolloffMode;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, even with no clip; in Unity it turns false when a clip
        /// that does not loop ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }
}

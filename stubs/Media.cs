// Stand-in for Unity's audio, camera, rendering and asset types: nothing is drawn or heard. An
// AudioSource keeps the clips it was asked to play, a Material its float properties. Only the
// members that the game's scripts and the console host call. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class RenderTexture : Texture { }

    public class Material : Object
    {
        private Dictionary<string, float> _floats = new Dictionary<string, float>();

        public Texture mainTexture { get; set; }
        public void SetFloat(string name, float value) => _floats[name] = value;
        public float GetFloat(string name) => _floats.TryGetValue(name, out float value) ? value : 0f;

        internal override Object Copy()
        {
            Material copy = (Material)base.Copy();
            copy._floats = new Dictionary<string, float>(_floats);
            return copy;
        }
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
    }

    public class AudioSource : Component
    {
        public AudioClip clip { get; set; }

        /// <summary>
        /// Not Unity's API: every clip this source was asked to play, in order, for the host to print.
        /// </summary>
        public List<AudioClip> Played { get; } = new List<AudioClip>();

        public void Play() => Played.Add(clip);
        public void PlayDelayed(float delay) => Played.Add(clip);
        public void PlayOneShot(AudioClip clip, float volumeScale) => Played.Add(clip);
    }

    public class Animator : Component
    {
        public void Play(string stateName) { }
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class Camera : Component
    {
        public float orthographicSize { get; set; } = 5f;
        public static Camera main => FindObjectOfType<Camera>();
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }
}

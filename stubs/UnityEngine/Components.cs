// Stand-in for Unity's built-in components and assets (not a rebuild of Unity): animation, audio,
// particles, renderers, cameras, colliders, textures and sprites. What they would show or play is
// one line on the host's output; nothing is rendered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class Animator : Behaviour
    {
        // Set by the scene, as the animation clips would: the current clip's length, and the
        // methods that a state's clip calls as animation events.
        public float clipLength = 1;
        readonly Dictionary<string, List<(float time, string method)>> events = new Dictionary<string, List<(float, string)>>();

        public void AddEvent(string state, float time, string method)
        {
            if (!events.ContainsKey(state))
                events[state] = new List<(float, string)>();
            events[state].Add((time, method));
        }

        public void SetTrigger(string name)
        {
            Host.show($"animation: {Host.pathOf(gameObject)} {name}");
            playEvents(name);
        }

        /// <summary>
        /// Unlike SetTrigger and Play here, this starts no animation events.
        /// </summary>
        public void SetInteger(string name, int value) =>
            Host.show($"animation: {Host.pathOf(gameObject)} {name}={value}");

        public void Play(string stateName)
        {
            Host.show($"animation: {Host.pathOf(gameObject)} play {stateName}");
            playEvents(stateName);
        }

        /// <summary>
        /// The layer index is ignored and the length is the clipLength the scene set, not that of
        /// any playing state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { length = clipLength };

        void playEvents(string state)
        {
            if (!events.TryGetValue(state, out var list))
                return;
            foreach (var (time, method) in list)
                Host.after(this, time, () =>
                {
                    foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                        behaviour.call(method);
                });
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;

        public void Play()
        {
            if (!mute)
                Host.show($"sound: {clip?.name} ({Host.pathOf(gameObject)})");
        }

        public void Stop() { }
    }

    public class ParticleSystem : Component
    {
        public void Play() => Host.show("particles: " + Host.pathOf(gameObject));
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    public class Camera : Behaviour { }

    public class Collider : Component { }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture2D : Object
    {
        byte[] pixels;

        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            // The format and mipChain arguments are ignored and every pixel takes four RGBA bytes,
            // whereas Unity stores pixels in the format it is given.
            pixels = new byte[width * height * 4];
        }

        // The screen is a blank frame here, so the pixels read are black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            // Every pixel of the texture is written and source, destX and destY are ignored,
            // whereas Unity copies only the source rectangle to the given spot.
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = (byte)(i % 4 == 3 ? 255 : 0);
        }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            using var stream = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }

        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0)
                return false;
            try
            {
                var image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                (width, height, pixels) = (image.Width, image.Height, image.Data);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }
}

// Stand-in for UnityEngine's rendering, audio and asset types; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Graphics
    {
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer)
        {
        }

        public static void Blit(RenderTexture source, RenderTexture dest, Material mat, int pass)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Default = 7
    }

    public class RenderTexture : Object
    {
        public int width;
        public int height;
        public RenderTextureFormat format;

        public RenderTexture(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Each call here makes a new texture, and ReleaseTemporary does nothing. Unity pools
        /// temporary textures and may return a released one, whose old contents can still be there.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depth, RenderTextureFormat format)
        {
            return new RenderTexture(width, height) { format = format };
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
        }

        public void DiscardContents()
        {
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Color color = Color.white;

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }
    }

    public class Mesh : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only the type's constructor runs here, including a non-public one. Unity also calls the
        /// new instance's Awake and OnEnable.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }

    public class LineRenderer : Component
    {
        private Vector3[] positions = { Vector3.zero, Vector3.forward };
        public bool loop;

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, Math.Max(0, value)); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class SpriteRenderer : Component
    {
        public Material material;
    }

    public class AudioSource : Component
    {
        private bool playing;
        public float pitch = 1f;

        /// <summary>
        /// This only flips on Play and Stop here. In Unity it also turns false when a non-looping
        /// clip finishes.
        /// </summary>
        public bool isPlaying => playing;

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        private Keyframe[] keyframes;

        public AnimationCurve(params Keyframe[] keys)
        {
            keyframes = (Keyframe[])keys.Clone();
        }

        public Keyframe[] keys
        {
            get { return (Keyframe[])keyframes.Clone(); }
            set { keyframes = (Keyframe[])value.Clone(); }
        }

        // Replaces the key and keeps the keys sorted by time; returns the key's new index.
        public int MoveKey(int index, Keyframe key)
        {
            var list = new List<Keyframe>(keyframes);
            list.RemoveAt(index);
            int at = list.FindIndex(k => k.time > key.time);
            if (at < 0)
                at = list.Count;
            list.Insert(at, key);
            keyframes = list.ToArray();
            return at;
        }
    }
}

// Stand-in for the Unity engine's assets (TextAsset, AudioClip, Material, Sprite, Texture), written to
// run the game headless. Art is blank: an asset is only its name (and a material its set values).
using System.Collections.Generic;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string content;

        public TextAsset(string text)
        {
            content = text ?? string.Empty;
        }

        public string text { get { return content; } }

        public override string ToString() { return content; }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }

    public class Texture : Object
    {
        internal Texture()
        {
        }
    }

    public sealed class Sprite : Object
    {
        internal Sprite()
        {
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        internal Material()
        {
        }

        public void SetVector(string name, Vector4 value) { vectors[name] = value; }

        // Zero when the value was never set.
        public Vector4 GetVector(string name)
        {
            return vectors.TryGetValue(name, out Vector4 value) ? value : Vector4.zero;
        }
    }
}

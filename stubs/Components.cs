// Stand-in for Unity's built-in components that the game's scripts use: 2D box trigger colliders,
// materials and renderers, sprites, fonts and 3D text, text assets and audio. They keep the values
// the screen would show, so the start can print them; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal virtual Vector2 Min => new Vector2(transform.position.x, transform.position.y);
        internal virtual Vector2 Max => Min;
    }

    /// <summary>An axis-aligned box of size around the position plus offset.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        internal override Vector2 Min => new Vector2(transform.position.x + offset.x - size.x / 2, transform.position.y + offset.y - size.y / 2);
        internal override Vector2 Max => new Vector2(transform.position.x + offset.x + size.x / 2, transform.position.y + offset.y + size.y / 2);
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(string name) { this.name = name; }

        public Material(Material source) : this(source.name) { colors = new Dictionary<string, Color>(source.colors); }

        public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : default;
        public void SetColor(string property, Color color) => colors[property] = color;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        Material own;

        /// <summary>The object's own copy of its material, made on first use.</summary>
        public Material material => own ??= new Material(sharedMaterial);
    }

    public class MeshRenderer : Renderer { }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Font : Object
    {
        public Material material;
    }

    public enum TextAnchor { MiddleCenter }

    /// <summary>3D text; like Unity's it brings a MeshRenderer.</summary>
    public class TextMesh : Component
    {
        public string text;
        public Font font;
        public TextAnchor anchor;
        public int fontSize;
        public Color color;

        internal override void OnAdded()
        {
            if (gameObject.GetComponent<Renderer>() == null) gameObject.Attach(new MeshRenderer());
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Keeps the clips it was given to play, for the start to print.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play() => played.Add(clip);
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }
}

// Stand-in for the Unity engine: the built-in components the scripts use (sprite renderer,
// 2D box collider, camera, audio source and listener, UI text and outline). Nothing is drawn or
// played: the text view (UnityHost.Show) shows sprites and texts, and a played sound prints a line.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material { get; set; }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        // The sprite's size in world units, scaled by the object's own scale.
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                Vector3 s = transform.localScale;
                float ppu = sprite.pixelsPerUnit > 0 ? sprite.pixelsPerUnit : 100f;
                return new Bounds(transform.position, new Vector3(sprite.rect.width / ppu * s.x, sprite.rect.height / ppu * s.y, 0));
            }
        }
    }

    public sealed class BoxCollider2D : Behaviour
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The first enabled camera on an active object.</summary>
        public static Camera main { get { return UnityHost.FindOfType<Camera>(true); } }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;

        public void Play()
        {
            UnityHost.Print("Sound: " + (clip != null ? clip.name : "(no clip)") + (loop ? " (loop)" : "")
                + ", listener volume " + AudioListener.volume.ToString(CultureInfo.InvariantCulture));
        }
    }
}

namespace UnityEngine.UI
{
    public sealed class Text : Behaviour
    {
        public string text = "";
        public Font font;
        public Color color = new Color(0.196f, 0.196f, 0.196f, 1f);
        public int fontSize = 14;

        // Plain estimates: half the font size per character, 1.15 times it per line.
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in (text ?? "").Split('\n')) longest = Math.Max(longest, line.Length);
                return longest * fontSize * 0.5f;
            }
        }

        public float preferredHeight { get { return (text ?? "").Split('\n').Length * fontSize * 1.15f; } }
    }

    public sealed class Outline : Behaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
    }
}

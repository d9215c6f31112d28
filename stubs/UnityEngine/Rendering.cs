// Stand-in for the Unity engine: renderers, sprites, textures, text meshes, camera, animator and the physics/particle placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        internal float width = 1f, height = 1f;
        public Sprite(string name) { this.name = name; }
        public Sprite(string name, float width, float height) : this(name) { this.width = width; this.height = height; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        byte[] data;
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        // Keeps the bytes undecoded; the name tells the screen what was loaded.
        public bool LoadImage(byte[] bytes)
        {
            data = (byte[])bytes.Clone();
            name = "jpeg:" + data.Length;
            // Returns true for any bytes and keeps the constructed size; Unity returns false on
            // bytes it cannot decode and resizes the texture to the image.
            return true;
        }
        /// <summary>
        /// Gives back the copy of the encoded bytes kept by LoadImage, or null before a load; Unity
        /// returns the decoded pixel data.
        /// </summary>
        public byte[] GetRawTextureData() => data;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Font : Object
    {
        public Material material;
    }

    public class Renderer : Component
    {
        internal Material mat;
        public bool enabled = true;
        public int sortingOrder;
        public Material material { get => mat ??= new Material(); set => mat = value; }

        // Size: TextMesh by text length and size, SpriteRenderer by sprite, else localScale x,y.
        public Bounds bounds
        {
            get
            {
                float w, h;
                TextMesh tm = GetComponent<TextMesh>();
                if (this is SpriteRenderer sr) { w = sr.sprite is null ? 0f : sr.sprite.width; h = sr.sprite is null ? 0f : sr.sprite.height; }
                else if (tm is not null)
                {
                    float line = tm.characterSize * (tm.fontSize > 0 ? tm.fontSize : 10);
                    w = (tm.text ?? "").Length * line / 20f;
                    h = line / 10f;
                }
                else { w = transform.localScale.x; h = transform.localScale.y; }
                return new Bounds(transform.position, new Vector3(w, h, 0f));
            }
        }

        internal override Component Clone()
        {
            var r = (Renderer)base.Clone();
            if (mat is not null) r.mat = new Material { name = mat.name, mainTexture = mat.mainTexture };
            return r;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public float characterSize = 1f, offsetZ, lineSpacing = 1f, tabSize = 4f;
        public int fontSize;
        public Font font;
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        /// <summary>
        /// aspect is a fixed 16:9 here; Unity derives it from the screen unless a script sets it.
        /// </summary>
        public float orthographicSize = 5f, aspect = 16f / 9f;
    }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        public List<StateMachineBehaviour> Behaviours = new List<StateMachineBehaviour>();
        public string LastTrigger;

        // No clips here: a triggered state plays for StateFrames frames (half a second at 60 fps).
        public const int StateFrames = 30;

        // The behaviours get OnStateEnter next frame and OnStateExit when the state has played.
        public void SetTrigger(string name)
        {
            LastTrigger = name;
            EngineHost.AnimatorEvents.Add((this, EngineHost.Frame + 1, true));
            EngineHost.AnimatorEvents.Add((this, EngineHost.Frame + 1 + StateFrames, false));
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Rigidbody : Component { }

    public class Collision { }
}

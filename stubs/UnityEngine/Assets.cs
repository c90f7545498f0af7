// Stand-in for the Unity engine (UnityEngine): art and sound assets, blank placeholders that draw and play nothing.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }

        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Unity gives null for a shader it cannot find; this always returns a new one with
            // that name.
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    public class Material : Object
    {
        internal Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            color = source.color;
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; set; }

        public Color color { get; set; } = Color.white;

        public Texture mainTexture { get; set; }

        public void SetFloat(string propertyName, float value)
        {
        }

        public void SetTexture(string propertyName, Texture value)
        {
        }
    }

    public class AudioClip : Object
    {
    }
}

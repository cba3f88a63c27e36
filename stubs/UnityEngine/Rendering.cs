// Stand-in for the Unity engine: cameras, textures, shaders, materials, resources, GL and particle
// systems. Nothing is rasterised: a material's pass is kept in GL.Drawn as what was drawn.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        SolidColor = 2
    }

    public enum RenderingPath
    {
        Forward = 1
    }

    public enum FilterMode
    {
        Trilinear = 2
    }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags { get; set; }
        public Color backgroundColor { get; set; }
        public bool orthographic { get; set; }
        public float nearClipPlane { get; set; }
        public float farClipPlane { get; set; }
        public float orthographicSize { get; set; }
        public bool useOcclusionCulling { get; set; }
        public RenderingPath renderingPath { get; set; }
        public RenderTexture targetTexture { get; set; }
        public int cullingMask { get; set; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// The depth argument is ignored in this stub, whereas Unity uses it to set the bit count
        /// of the depth buffer.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Shader : Object
    {
        private Shader()
        {
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Shader shader { get; }

        public Material(Shader shader)
        {
            if (shader == null)
                throw new ArgumentNullException(nameof(shader));
            this.shader = shader;
        }

        public Material(Material source)
        {
            this.shader = source.shader;
            this.textures = new Dictionary<string, Texture>(source.textures);
            this.floats = new Dictionary<string, float>(source.floats);
        }

        public void SetTexture(string name, Texture value)
        {
            this.textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            Texture value;
            return this.textures.TryGetValue(name, out value) ? value : null;
        }

        public void SetFloat(string name, float value)
        {
            this.floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            return this.floats.TryGetValue(name, out value) ? value : 0;
        }

        /// <summary>
        /// Hands a copy of the material to the renderer's stand-in, GL.Drawn.
        /// </summary>
        public bool SetPass(int pass)
        {
            GL.Drawn.Add(new Material(this));
            // This stub always returns true, whereas Unity returns false when the pass cannot be
            // set, for instance for an index the shader does not have.
            return true;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Finds Resources/&lt;path&gt;.&lt;any extension&gt; in the running program's folder.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Path.GetFileName(path);
            if (!Directory.Exists(dir) || Directory.GetFiles(dir, file + ".*").Length == 0)
                return null;

            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = file;
            return asset;
        }
    }

    public static class GL
    {
        public const int QUADS = 7;

        /// <summary>
        /// The host's part: copies of the materials whose pass was set this frame.
        /// </summary>
        public static readonly List<Material> Drawn = new List<Material>();

        /// <summary>
        /// Every GL call in this stub has an empty body, whereas Unity's immediate-mode GL sends
        /// matrix, viewport and vertex commands to the graphics device.
        /// </summary>
        public static void LoadOrtho()
        {
        }

        public static void Viewport(Rect pixelRect)
        {
        }

        public static void Begin(int mode)
        {
        }

        public static void TexCoord2(float x, float y)
        {
        }

        public static void Vertex3(float x, float y, float z)
        {
        }

        public static void End()
        {
        }

        public static void PushMatrix()
        {
        }

        public static void PopMatrix()
        {
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            this.isPlaying = true;
        }
    }
}

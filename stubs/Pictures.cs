// Stand-in for the Unity engine's pictures, camera device, renderer and meshes (UnityEngine).
// JPEG files are encoded and decoded through SkiaSharp. The renderer draws nothing, so the screen
// that ReadPixels reads stays black; the phone camera serves one picture that the host hands it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SkiaSharp;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGB24, ARGB32 }

    /// <summary>Pixels are kept row by row with row 0 at the bottom.</summary>
    public class Texture2D : Texture
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();

        public void SetPixels(Color[] colors)
        {
            colors.CopyTo(pixels, 0);
        }

        /// <summary>Nothing to upload: the pixels are read from where they are kept.</summary>
        public void Apply()
        {
        }

        /// <summary>Reads from the screen, which the renderer leaves black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < source.height && destY + y < height; y++)
            {
                for (int x = 0; x < source.width && destX + x < width; x++)
                {
                    pixels[(destY + y) * width + destX + x] = new Color(0, 0, 0, 1);
                }
            }
        }

        public byte[] EncodeToJPG()
        {
            var colors = new SKColor[pixels.Length];
            for (int i = 0; i < pixels.Length; i++)
            {
                Color c = pixels[(height - 1 - i / width) * width + i % width];
                colors[i] = new SKColor(Byte(c.r), Byte(c.g), Byte(c.b), 255);
            }
            using var bitmap = new SKBitmap(width, height) { Pixels = colors };
            using SKData data = bitmap.Encode(SKEncodedImageFormat.Jpeg, 75);
            return data.ToArray();
        }

        internal static Texture2D Decode(byte[] bytes)
        {
            using SKBitmap bitmap = SKBitmap.Decode(bytes);
            var texture = new Texture2D(bitmap.Width, bitmap.Height, TextureFormat.RGB24, false);
            SKColor[] colors = bitmap.Pixels;
            for (int i = 0; i < colors.Length; i++)
            {
                SKColor c = colors[(texture.height - 1 - i / texture.width) * texture.width + i % texture.width];
                texture.pixels[i] = new Color(c.Red / 255f, c.Green / 255f, c.Blue / 255f, c.Alpha / 255f);
            }
            return texture;
        }

        static byte Byte(float f) => (byte)Math.Clamp(f * 255f + 0.5f, 0f, 255f);
    }

    public class RenderTexture : Texture
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class Material : Object
    {
        public Texture mainTexture;

        public void SetTexture(string name, Texture value)
        {
            if (name == "_MainTex") mainTexture = value;
        }
    }

    /// <summary>Loads a file:// URL at once: the JPEG is read and decoded in the constructor.</summary>
    public class WWW
    {
        public WWW(string url)
        {
            texture = Texture2D.Decode(File.ReadAllBytes(url.Substring("file://".Length)));
        }

        public bool isDone => true;
        public Texture2D texture { get; }

        /// <summary>Nothing to free here: the file was read whole.</summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The phone camera: 16 x 16 until it plays, then it serves the picture the host hands it in
    /// devicePicture (a blank 640 x 480 frame when none).
    /// </summary>
    public class WebCamTexture : Texture
    {
        public static string devicePicture;
        public static bool deviceMirrored;
        Texture2D frame;

        public WebCamTexture()
        {
            width = height = 16;
        }

        public float requestedFPS { get; set; }
        public bool isPlaying { get; private set; }
        public bool videoVerticallyMirrored => deviceMirrored;

        public void Play()
        {
            frame ??= devicePicture == null ? new Texture2D(640, 480, TextureFormat.RGB24, false) : new WWW("file://" + devicePicture).texture;
            width = frame.width;
            height = frame.height;
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public Color[] GetPixels() => frame.GetPixels();
    }

    /// <summary>
    /// An orthographic camera of size 5 looking along z. Render draws nothing.
    /// </summary>
    public class Camera : Behaviour
    {
        const float size = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main => Player.objects.Where(o => o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float PixelsPerUnit => Screen.height / (2 * size);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(d.x * PixelsPerUnit + Screen.width / 2f, d.y * PixelsPerUnit + Screen.height / 2f, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return transform.position + new Vector3((p.x - Screen.width / 2f) / PixelsPerUnit, (p.y - Screen.height / 2f) / PixelsPerUnit, p.z);
        }

        public void Render()
        {
        }
    }

    public enum MeshTopology { Triangles }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; private set; } = new Vector3[0];
        public Vector2[] uv { get; private set; } = new Vector2[0];
        public int[] triangles { get; private set; } = new int[0];

        public void SetVertices(List<Vector3> inVertices)
        {
            vertices = inVertices.ToArray();
        }

        public void SetUVs(int channel, List<Vector2> uvs)
        {
            uv = uvs.ToArray();
        }

        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
            triangles = (int[])indices.Clone();
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index) => positions[index];
    }
}

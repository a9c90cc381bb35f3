// Stand-in for the Unity engine (not the engine): vectors, textures, sprites, the camera and the plain
// components of the UnityEngine namespace that the game's scripts use. The renderer is not rebuilt:
// Render draws nothing and ReadPixels leaves the pixels blank; images are decoded with StbImageSharp and
// PNGs written with StbImageWriteSharp.
using System;
using System.IO;
using System.Linq;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 left { get { return new Vector2(-1, 0); } }

        /// <summary>
        /// The unsigned angle in degrees, 0 to 180.
        /// </summary>
        public static float Angle(Vector2 from, Vector2 to)
        {
            double lengths = Math.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
            if (lengths < 1e-15) return 0;
            return (float)(Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1)) * 180 / Math.PI);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        /// <summary>
        /// Moves at most maxDistanceDelta toward the target, never past it.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            if (length <= maxDistanceDelta || length == 0) return target;
            float k = maxDistanceDelta / length;
            return new Vector3(current.x + d.x * k, current.y + d.y * k, current.z + d.z * k);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;
        int channels;
        byte[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            channels = (int)format;
            pixels = new byte[width * height * channels];
        }

        /// <summary>
        /// Takes the decoded image's size; false for data that is not an image.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                width = image.Width;
                height = image.Height;
                channels = 4;
                pixels = image.Data;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public byte[] EncodeToPNG()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                StbImageWriteSharp.ColorComponents components = channels == 3 ? StbImageWriteSharp.ColorComponents.RedGreenBlue : StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha;
                new ImageWriter().WritePng(pixels, width, height, components, stream);
                return stream.ToArray();
            }
        }
    }

    public class RenderTexture : Object
    {
        public static RenderTexture active;
        public int width;
        public int height;

        /// <summary>
        /// depth is ignored and no buffer is made; Unity's RenderTexture uses it for the depth
        /// buffer's bits.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        /// <summary>
        /// rect and pivot are ignored, so the sprite always spans the whole texture; Unity's
        /// Sprite.Create cuts the sprite out of the texture by rect and uses pivot as its origin.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture.name };
        }

        public override string ToString()
        {
            return (name ?? "sprite") + " " + texture.width + "x" + texture.height;
        }
    }

    /// <summary>
    /// Orthographic, as the game's cameras are.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public RenderTexture targetTexture;

        /// <summary>
        /// The active object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public void Render()
        {
        }

        /// <summary>
        /// Ignores the camera's rotation and always maps as an orthographic camera, unlike Unity,
        /// which applies the camera's full projection and transform.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x / Screen.width * 2 - 1) * halfWidth, centre.y + (position.y / Screen.height * 2 - 1) * orthographicSize, centre.z + position.z);
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Plays nothing; Unity's AudioSource.Play starts the assigned clip.
        /// </summary>
        public void Play()
        {
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool enabled = true;
    }

    public class ParticleSystem : Component
    {
        public Color startColor;
        public float startLifetime;
    }
}

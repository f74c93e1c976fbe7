// Stand-in for Unity's Texture, Texture2D, TextureFormat, RenderTexture and WWW: real RGBA pixels, PNG and JPEG read
// through StbImageSharp, PNG written through BigGustave; the screen shows only what the paintScreen handlers draw.
using System;
using System.IO;
using BigGustave;
using StbImageSharp;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }

		// Frees the texture's GPU memory; the stand-in draws nothing into it, so holds none.
		public void Release() { }
	}

	public class Texture2D : Texture
	{
		Color32[] pixels;
		bool alpha;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			alpha = format != TextureFormat.RGB24;
			pixels = new Color32[width * height];
		}

		// Pixels are stored by rows from the bottom-left corner, as in Unity.
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
		public void SetPixels32(Color32[] colors) { Array.Copy(colors, pixels, pixels.Length); }
		public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }
		public void Apply() { }

		// Stand-in only: what shows on the screen (Screen.width x Screen.height, bottom row first) paints it here.
		public static event Action<Color32[]> paintScreen;

		// Copies a rectangle of the frame being read (the active RenderTexture, else the screen). Nothing is
		// rendered, so the frame is blank (opaque black) but for what paintScreen draws on the screen.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
		{
			int fw = RenderTexture.active != null ? RenderTexture.active.width : Screen.width;
			int fh = RenderTexture.active != null ? RenderTexture.active.height : Screen.height;
			Color32[] frame = new Color32[fw * fh];
			for (int i = 0; i < frame.Length; i++) frame[i] = new Color32(0, 0, 0, 255);
			if (RenderTexture.active == null && paintScreen != null) paintScreen(frame);
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
					if (sx >= 0 && sy >= 0 && sx < fw && sy < fh && dx >= 0 && dy >= 0 && dx < width && dy < height)
						pixels[dy * width + dx] = frame[sy * fw + sx];
				}
		}

		public byte[] EncodeToPNG()
		{
			PngBuilder b = PngBuilder.Create(width, height, alpha);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color32 c = pixels[(height - 1 - y) * width + x];
					b.SetPixel(new Pixel(c.r, c.g, c.b, alpha ? c.a : (byte)255, false), x, y);
				}
			return b.Save(null);
		}

		// Replaces size and pixels with the decoded PNG or JPEG; false, leaving the texture as it was, when data is neither.
		public bool LoadImage(byte[] data)
		{
			ImageResult img;
			try { img = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			width = img.Width;
			height = img.Height;
			alpha = img.SourceComp == ColorComponents.GreyAlpha || img.SourceComp == ColorComponents.RedGreenBlueAlpha;
			pixels = new Color32[width * height];
			byte[] d = img.Data;
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					int i = ((height - 1 - y) * width + x) * 4;
					pixels[y * width + x] = new Color32(d[i], d[i + 1], d[i + 2], d[i + 3]);
				}
			return true;
		}
	}

	// Only local files ("file://path"): read at once, so isDone is true from the start.
	public class WWW
	{
		byte[] data;
		Texture2D tex;

		public WWW(string url)
		{
			if (url.StartsWith("file://"))
				try { data = File.ReadAllBytes(url.Substring(7)); } catch (Exception) { }
		}

		public bool isDone { get { return true; } }

		// Drops the downloaded data; a texture taken before stays valid.
		public void Dispose() { data = null; tex = null; }

		// The decoded image; as in Unity, an 8x8 texture when the data is no image.
		public Texture2D texture
		{
			get
			{
				if (tex == null)
				{
					tex = new Texture2D(8, 8);
					if (data != null) tex.LoadImage(data);
				}
				return tex;
			}
		}
	}
}

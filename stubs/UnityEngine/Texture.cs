// Stand-in for UnityEngine's Texture, Texture2D, RenderTexture, TextureFormat and FilterMode (Unity 4 API):
// Texture2D keeps real pixels (rows bottom-up, as Unity) and really encodes and decodes PNG.
// Nothing is drawn: a camera renders a blank (black) image of its target's size, and the screen reads back as black.
using System;
using System.IO;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }
	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Texture : Object
	{
		protected int m_Width, m_Height;
		public int width => m_Width;
		public int height => m_Height;
		public FilterMode filterMode = FilterMode.Bilinear;
		public int anisoLevel = 1;
	}

	public class RenderTexture : Texture
	{
		// What ReadPixels reads: the camera's target while it renders (OnPostRender), else the screen (null).
		public static RenderTexture active;
		internal Color[] e_Pixels = new Color[0];

		public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; this.depth = depth; }
		public new int width { get => m_Width; set => m_Width = value; }
		public new int height { get => m_Height; set => m_Height = value; }
		public int depth;

		// A camera renders into it: nothing is drawn, so a blank image of its current size.
		internal void Render()
		{
			if (e_Pixels.Length != m_Width * m_Height) e_Pixels = new Color[m_Width * m_Height];
			Array.Fill(e_Pixels, Color.black);
		}
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
		{
			this.format = format;
			Resize(width, height);
		}

		public TextureFormat format { get; private set; }
		bool HasAlpha => format != TextureFormat.RGB24 && format != TextureFormat.RGB565;

		void Resize(int width, int height)
		{
			m_Width = width; m_Height = height;
			m_Pixels = new Color[width * height];
			// a new texture starts opaque where the format has no alpha
			if (!HasAlpha) Array.Fill(m_Pixels, Color.black);
		}

		// What the format can hold: 0..1 channels, and alpha 1 without an alpha channel.
		Color Store(Color c) => new Color(Mathf.Clamp01(c.r), Mathf.Clamp01(c.g), Mathf.Clamp01(c.b), HasAlpha ? Mathf.Clamp01(c.a) : 1f);

		public Color[] GetPixels() => (Color[])m_Pixels.Clone();

		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length < m_Pixels.Length)
				throw new ArgumentException("Array size must be at least width*height");
			for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = Store(colors[i]);
		}

		// Pixels live on the CPU side only, so there is nothing to upload.
		public void Apply() { }

		// Copies the rectangle of the active render target (RenderTexture.active, else the black screen) to (destX, destY).
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture rt = RenderTexture.active;
			int w = (int)source.width, h = (int)source.height;
			for (int j = Math.Max(0, destY); j < Math.Min(m_Height, destY + h); j++)
				for (int i = Math.Max(0, destX); i < Math.Min(m_Width, destX + w); i++)
				{
					int x = (int)source.x + i - destX, y = (int)source.y + j - destY;
					bool inside = rt != null && x >= 0 && y >= 0 && x < rt.width && y < rt.height && y * rt.width + x < rt.e_Pixels.Length;
					m_Pixels[j * m_Width + i] = Store(inside ? rt.e_Pixels[y * rt.width + x] : Color.black);
				}
		}

		public byte[] EncodeToPNG()
		{
			int comp = HasAlpha ? 4 : 3;
			byte[] data = new byte[m_Width * m_Height * comp];
			for (int j = 0; j < m_Height; j++)
				for (int i = 0; i < m_Width; i++)
				{
					Color c = m_Pixels[(m_Height - 1 - j) * m_Width + i]; // PNG rows go top-down
					int o = (j * m_Width + i) * comp;
					data[o] = ToByte(c.r); data[o + 1] = ToByte(c.g); data[o + 2] = ToByte(c.b);
					if (comp == 4) data[o + 3] = ToByte(c.a);
				}
			using (MemoryStream ms = new MemoryStream())
			{
				new StbImageWriteSharp.ImageWriter().WritePng(data, m_Width, m_Height,
					HasAlpha ? StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha : StbImageWriteSharp.ColorComponents.RedGreenBlue, ms);
				return ms.ToArray();
			}
		}
		static byte ToByte(float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255f);

		// Decodes PNG/JPG data into this texture, which takes the image's size; false if the data is no image.
		public bool LoadImage(byte[] data)
		{
			StbImageSharp.ImageResult img;
			try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			if (img == null) return false;
			format = img.SourceComp == StbImageSharp.ColorComponents.RedGreenBlueAlpha || img.SourceComp == StbImageSharp.ColorComponents.GreyAlpha
				? TextureFormat.ARGB32 : TextureFormat.RGB24;
			Resize(img.Width, img.Height);
			for (int j = 0; j < m_Height; j++)
				for (int i = 0; i < m_Width; i++)
				{
					int o = (j * m_Width + i) * 4;
					m_Pixels[(m_Height - 1 - j) * m_Width + i] = Store(new Color(img.Data[o] / 255f, img.Data[o + 1] / 255f, img.Data[o + 2] / 255f, img.Data[o + 3] / 255f));
				}
			return true;
		}
	}
}

// Stand-in for UnityEngine.Texture2D: a pixel grid. LoadImage reads the image size from a PNG or JPEG
// header and makes the grid that size (the pixels are not decoded).
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		int w, h;
		Color[] pixels;
		public Texture2D(int width, int height) { Resize(width, height); }
		void Resize(int width, int height) { w = width; h = height; pixels = new Color[w * h]; }
		public override int width { get { return w; } }
		public override int height { get { return h; } }

		/// <summary>
		/// Clamps out-of-range coordinates; Unity follows the texture's wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, h - 1) * w + Mathf.Clamp(x, 0, w - 1)]; }
		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= w || y >= h) return;
			pixels[y * w + x] = color;
		}
		public void Apply() { }
		internal override void Cloned() { pixels = (Color[])pixels.Clone(); }

		public bool LoadImage(byte[] data)
		{
			int iw, ih;
			if (data == null || !ReadSize(data, out iw, out ih)) return false;
			// Every pixel then holds a default Color, where Unity would hold the decoded image.
			Resize(iw, ih);
			return true;
		}

		static bool ReadSize(byte[] d, out int iw, out int ih)
		{
			iw = ih = 0;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				iw = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
				ih = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
				return true;
			}
			if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
			for (int i = 2; i + 9 < d.Length; )
			{
				if (d[i] != 0xFF) return false;
				int m = d[i + 1];
				if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
				{
					ih = d[i + 5] << 8 | d[i + 6];
					iw = d[i + 7] << 8 | d[i + 8];
					return true;
				}
				i += 2 + (d[i + 2] << 8 | d[i + 3]);
			}
			return false;
		}
	}
}

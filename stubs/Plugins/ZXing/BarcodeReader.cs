// Stands in for ZXing's Unity binding: BarcodeReader decodes Unity Color32 pixels through ZXing.Net.
using UnityEngine;

namespace ZXing
{
	public class BarcodeReader : BarcodeReaderGeneric
	{
		public bool TryHarder { get { return Options.TryHarder; } set { Options.TryHarder = value; } }

		// Unity's pixel rows start at the bottom, so rows are flipped into top-down RGBA32 bytes.
		public Result Decode(Color32[] pixels, int width, int height)
		{
			byte[] bytes = new byte[width * height * 4];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color32 c = pixels[(height - 1 - y) * width + x];
					int o = (y * width + x) * 4;
					bytes[o] = c.r; bytes[o + 1] = c.g; bytes[o + 2] = c.b; bytes[o + 3] = c.a;
				}
			return Decode(bytes, width, height, RGBLuminanceSource.BitmapFormat.RGBA32);
		}
	}
}

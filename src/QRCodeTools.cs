// QR pictures of map texts, and the gzip + Base64 packing the codes carry.
using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.GZip;
using UnityEngine;
using ZXing;
using ZXing.Common;

public static class QRCodeTools
{
	/// <summary>
	/// A w x h QR code of text, bottom row first as Texture2D.SetPixels32 takes it.
	/// </summary>
	public static Color32[] Encode(string text, int w, int h)
	{
		var writer = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = w, Height = h } };
		var data = writer.Write(text);
		byte[] p = data.Pixels;
		Color32[] pixels = new Color32[w * h];
		for (int y = 0; y < h; y++)
		{
			for (int x = 0; x < w; x++)
			{
				// The writer's pixels are BGRA, top row first.
				int i = ((data.Height - 1 - y) * data.Width + x) * 4;
				pixels[y * w + x] = new Color32(p[i + 2], p[i + 1], p[i], p[i + 3]);
			}
		}
		return pixels;
	}

	public static string GZipCompress(string text)
	{
		MemoryStream ms = new MemoryStream();
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		using (GZipOutputStream gz = new GZipOutputStream(ms))
		{
			gz.Write(bytes, 0, bytes.Length);
		}
		return Convert.ToBase64String(ms.ToArray());
	}

	/// <summary>
	/// The inverse of GZipCompress; text that is not Base64 of gzip gives "".
	/// </summary>
	public static string GZipDecompress(string text)
	{
		try
		{
			using (StreamReader reader = new StreamReader(new GZipInputStream(new MemoryStream(Convert.FromBase64String(text))), Encoding.UTF8))
			{
				return reader.ReadToEnd();
			}
		}
		catch (Exception)
		{
			return "";
		}
	}
}

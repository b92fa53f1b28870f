// Stand-in for the TextureScale helper: resamples a texture's pixels in place.
using UnityEngine;

public class TextureScale
{
	// Nearest-neighbour resample of iTex to iNewWidth x iNewHeight.
	public static void Point(Texture2D iTex, int iNewWidth, int iNewHeight)
	{
		Color[] pixels = iTex.GetPixels();
		Color[] scaled = new Color[iNewWidth * iNewHeight];
		int width = iTex.width, height = iTex.height;
		for (int y = 0; y < iNewHeight; y++)
		{
			for (int x = 0; x < iNewWidth; x++)
			{
				scaled[y * iNewWidth + x] = pixels[(y * height / iNewHeight) * width + x * width / iNewWidth];
			}
		}
		iTex.Resize(iNewWidth, iNewHeight);
		iTex.SetPixels(scaled);
		iTex.Apply();
	}
}

// Stand-in for the TextureScale helper: resamples a texture's pixels in place.
using UnityEngine;

public class TextureScale
{
	// Nearest-neighbour resample of iTex to iNewWidth x iNewHeight.
	public static void Point(Texture2D iTex, int iNewWidth, int iNewHeight)
	{
		// pending the engine's Texture2D pixels
	}
}

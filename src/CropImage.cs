using UnityEngine;

/// <summary>
/// In-place operations on a texture's pixels (rows from the bottom, as GetPixels gives them).
/// </summary>
public class CropImage
{
	public static void Crop(Texture2D iTexture, int iWidth, int iHeight, int iX, int iY)
	{
		Color[] cropped = iTexture.GetPixels(iX, iY, iWidth, iHeight);
		iTexture.Resize(iWidth, iHeight);
		iTexture.SetPixels(cropped);
		iTexture.Apply();
	}

	/// <summary>
	/// Turns the picture clockwise, as the cropper shows it after iQuarterTurns presses of rotate.
	/// </summary>
	public static void Rotate(Texture2D iTexture, int iQuarterTurns)
	{
		for (int turn = 0; turn < iQuarterTurns; turn++)
		{
			int width = iTexture.width, height = iTexture.height;
			Color[] pixels = iTexture.GetPixels();
			Color[] rotated = new Color[pixels.Length];
			// A clockwise turn takes (x, y) to (y, width-1-x) in a picture height pixels wide.
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					rotated[(width - 1 - x) * height + y] = pixels[y * width + x];
				}
			}

			iTexture.Resize(height, width);
			iTexture.SetPixels(rotated);
			iTexture.Apply();
		}
	}
}

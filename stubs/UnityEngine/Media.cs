// Stand-in for Unity's assets and what draws or sounds: textures with real pixels, materials, renderers, text assets, audio and particles (recorded, not heard or drawn).
using System;
using StbImageSharp;

namespace UnityEngine
{
	public enum TextureFormat { RGBA32 }

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	/// <summary>Pixels in rows from the bottom up, as in Unity.</summary>
	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int iWidth, int iHeight, TextureFormat iFormat, bool iMipmap) { Resize(iWidth, iHeight); }
		public Texture2D(int iWidth, int iHeight) : this(iWidth, iHeight, TextureFormat.RGBA32, true) { }

		internal override Object CloneAsset()
		{
			Texture2D copy = (Texture2D)base.CloneAsset();
			copy.pixels = (Color[])pixels.Clone();
			return copy;
		}

		/// <summary>Out-of-range coordinates wrap (repeat mode).</summary>
		public Color GetPixel(int iX, int iY)
		{
			return pixels[((iY % height + height) % height) * width + (iX % width + width) % width];
		}

		public void SetPixel(int iX, int iY, Color iColor)
		{
			if (iX >= 0 && iY >= 0 && iX < width && iY < height) pixels[iY * width + iX] = iColor;
		}

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }

		public Color[] GetPixels(int iX, int iY, int iWidth, int iHeight)
		{
			Color[] block = new Color[iWidth * iHeight];
			for (int y = 0; y < iHeight; y++) Array.Copy(pixels, (iY + y) * width + iX, block, y * iWidth, iWidth);
			return block;
		}

		public void SetPixels(Color[] iColors) { SetPixels(0, 0, width, height, iColors); }

		public void SetPixels(int iX, int iY, int iWidth, int iHeight, Color[] iColors)
		{
			for (int y = 0; y < iHeight; y++) Array.Copy(iColors, y * iWidth, pixels, (iY + y) * width + iX, iWidth);
		}

		/// <summary>The content after a resize is blank.</summary>
		public bool Resize(int iWidth, int iHeight)
		{
			width = iWidth;
			height = iHeight;
			pixels = new Color[iWidth * iHeight];
			return true;
		}

		public void Apply() { }

		/// <summary>Decodes PNG or JPEG data into this texture (false if it is not an image).</summary>
		public bool LoadImage(byte[] iData)
		{
			ImageResult image;
			try
			{
				image = ImageResult.FromMemory(iData, ColorComponents.RedGreenBlueAlpha);
			}
			catch (Exception)
			{
				return false;
			}
			Resize(image.Width, image.Height);
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					int i = ((height - 1 - y) * width + x) * 4;
					pixels[y * width + x] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
				}
			}
			return true;
		}
	}

	public class Material : Object
	{
		public Material() { }
		public Material(Material iSource) { mainTexture = iSource.mainTexture; color = iSource.color; }

		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Renderer : Component
	{
		Material shared;
		[NonSerialized] bool ownsMaterial;

		/// <summary>This renderer's own copy of its material, made on first use, as in Unity.</summary>
		public Material material
		{
			get
			{
				if (!ownsMaterial)
				{
					shared = shared == null ? new Material() : new Material(shared);
					ownsMaterial = true;
				}
				return shared;
			}
		}
	}

	public class TextAsset : Object
	{
	}

	public class AudioClip : Object
	{
		public AudioClip() { }
		/// <summary>Host call: a placeholder clip known by its name.</summary>
		public AudioClip(string iName) { name = iName; }
	}

	public class AudioSource : Component
	{
		/// <summary>Recorded in Host.playedSounds, not heard (a null clip plays nothing).</summary>
		public static void PlayClipAtPoint(AudioClip iClip, Vector3 iPosition, float iVolume)
		{
			if (iClip == null) return;
			PlayedSound sound = new PlayedSound();
			sound.clipName = iClip.name;
			sound.position = iPosition;
			sound.volume = iVolume;
			Host.playedSounds.Add(sound);
		}
	}

	/// <summary>Legacy particles: only whether it emits is kept.</summary>
	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public void Play() { }
	}
}

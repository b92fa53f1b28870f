/*
 * Runs a pan, pinch-zoom and rotate editor for an image that sits behind a fixed-size crop square,
 * then cuts the texture to whatever lies under that square. SetDimensions has to run first. It
 * derives pixels per world unit from the main camera, the limits the image may move within, and
 * the smallest zoom, and TouchAction, Rotate and Crop all read these values. TouchAction pans with
 * one counted finger and scales with two, and it clamps the position after each change. Rotate
 * steps through four orientations and swaps the bounds. Crop maps the offset, zoom and rotation
 * back into texture pixels. Each touch or rotation restarts FadeToDark.
 */
using UnityEngine;
using System.Collections;

public class CustomBossCropperBackgroundScript : CustomBossButtonScript 
{
	/// <summary>
	/// mask[0] is set to white and mask[1] to mask[4] to black, so the array must hold at least
	/// five sprites.
	/// </summary>
	public tk2dSprite[] mask = new tk2dSprite[5];

	public Transform textureTransform;

	public GameObject cropperReticle;
	public GameObject cropperButton;

	/// <summary>
	/// The array is sized maxFingers+1 so that a touch index equal to maxFingers is still in range.
	/// </summary>
	private Vector3[] lastPos = new Vector3[PlaySceneController.maxFingers+1];
	private Vector3 originalTextureScale = Vector3.one;

	/// <summary>
	/// The bounds are the largest |x| and |y| the texture's local position may take. They are
	/// shrunk by boundOffset, which is half the crop square, so the square stays over the image.
	/// </summary>
	private float zoomScale = 1.0f, originalBoundHeight, originalBoundWidth, boundHeight, boundWidth, boundOffset;
	/// <summary>
	/// cropperUnitLength is the side of the crop square in world units. SetDimensions overwrites
	/// zoomMin.
	/// </summary>
	private float pixelsPerUnit, cropperUnitLength = 0.8f, zoomMax = 5.0f, zoomMin = 0.5f;
	
	/// <summary>
	/// A finger is counted in fingersTouching only once it has moved, and the count stops at two.
	/// </summary>
	private bool[] fingerActive = new bool[PlaySceneController.maxFingers+1];
	private Vector3[] fingerPos = new Vector3[PlaySceneController.maxFingers+1];
	private int cropSize, fingersTouching = 0, MAXFINGER = PlaySceneController.maxFingers+1, currentRotation = 0;
	
	private Vector3[] rotation = new Vector3[4] { new Vector3(90, 180, 0), new Vector3(0, 270, 90), new Vector3(-90, 0, 0), new Vector3(0, 90, -90)};
	/// <summary>
	/// This is cleared when SetDimensions receives an already cropped image, and after that every
	/// touch is ignored.
	/// </summary>
	private bool canMove = true;

	public override void TouchAction(GameObject iTouchedGO, int index, Vector3 iBeganPos, Vector3 iCurrentPos, CustomBossButtonScript.TouchType iTouchType)
	{
		if(canMove == false || textureTransform == null)
		{
			return;
		}

		// Stopping the fade by name before starting it keeps a single fade running.
		StopCoroutine("FadeToDark");
		StartCoroutine("FadeToDark");

		if(iTouchType == CustomBossButtonScript.TouchType.OnBegan)
		{
			// A new touch only records its position, and it is counted on its first move.
			lastPos[index] = iCurrentPos;
		}
		else if(iTouchType == CustomBossButtonScript.TouchType.OnMoved)
		{
			if(fingersTouching < 2 && fingerActive[index] == false)
			{
				fingerActive[index] = true;
				fingersTouching++;
			}
		
			if(fingerActive[index])
			{
				fingerPos[index] = iCurrentPos;
			}

			if(fingersTouching == 1) // translate
			{
				// The finger's movement since its previous event is added to the position. Each
				// axis is then clamped, so with boundWidth 2 an x of 2.5 becomes 2.
				Vector3 lastToCurrent = iCurrentPos - lastPos[index];
				Vector3 finalPos = textureTransform.localPosition + lastToCurrent;
				if(finalPos.x > boundWidth)
				{
					finalPos.x = boundWidth;
				}
				if(finalPos.x < -boundWidth)
				{
					finalPos.x = -boundWidth;
				}
				if(finalPos.y > boundHeight)
				{
					finalPos.y = boundHeight;
				}
				if(finalPos.y < -boundHeight)
				{
					finalPos.y = -boundHeight;
				}
				textureTransform.localPosition = finalPos;
			}
	
			if(fingersTouching == 2) // scale
			{
				// get 2nd finger position
				int otherIndex = -1;
				// The partner finger is the first active index other than this one.
				for(int i=0; i<MAXFINGER; i++)
				{
					if(i == index)
					{
						continue;
					}
	
					if(fingerActive[i])
					{
						otherIndex = i;
						break;
					}
				}
				
				// Both distances are measured to the other finger's last position. Their squared
				// lengths set the factor: a gap going from 100 to 200 multiplies zoomScale by 4,
				// which is then clamped to zoomMin to zoomMax.
				Vector3 lastDistance = lastPos[index] - lastPos[otherIndex];
				Vector3 currentDistance = iCurrentPos - lastPos[otherIndex];
				zoomScale *= (currentDistance.sqrMagnitude / lastDistance.sqrMagnitude);
				if(zoomScale > zoomMax)
				{
					zoomScale = zoomMax;
				}
				if(zoomScale < zoomMin)
				{
					zoomScale = zoomMin;
				}
				textureTransform.localScale = originalTextureScale * zoomScale;
				
				// The bounds grow with the zoom but the offset does not, because the crop square
				// stays the same size. The position is clamped again because zooming out can leave
				// it outside the new bounds.
				boundWidth = originalBoundWidth * zoomScale - boundOffset;
				boundHeight = originalBoundHeight * zoomScale - boundOffset;
				
				Vector3 finalPos = textureTransform.localPosition;
				if(finalPos.x > boundWidth)
				{
					finalPos.x = boundWidth;
				}
				if(finalPos.x < -boundWidth)
				{
					finalPos.x = -boundWidth;
				}
				if(finalPos.y > boundHeight)
				{
					finalPos.y = boundHeight;
				}
				if(finalPos.y < -boundHeight)
				{
					finalPos.y = -boundHeight;
				}
				textureTransform.localPosition = finalPos;

				// When fewer than two touches remain, every finger is uncounted, so the next move
				// starts a fresh pan.
				if(Input.touchCount < 2)
				{
					for(int i=0; i<MAXFINGER; i++)
					{
						fingerActive[i] = false;
					}
					fingersTouching = 0;
				}
			}
		
			// Saving this after handling the event makes the next delta and the next pinch ratio
			// relative to this event.
			lastPos[index] = iCurrentPos;
		}
		else if(iTouchType == CustomBossButtonScript.TouchType.OnEnded)
		{
			// Only a finger that was counted on a move is taken off the count.
			if(fingerActive[index] && fingersTouching > 0)
			{
				fingersTouching--;
			}
			fingerActive[index] = false;
		}
	}
	
	public void SetDimensions(int PixelWidth, int PixelHeight, bool isCroppedImage)
	{
		// This is screen pixels per world unit: with Screen.height 960 and orthographicSize 5 it
		// gives 96, and a 1024x768 texture then gets half-extents of about 5.33 and 4 units.
		pixelsPerUnit = Screen.height/(PlayScene.instance.mainCamera.orthographicSize*2);
		
		originalBoundHeight = (float)PixelHeight/2/pixelsPerUnit;
		originalBoundWidth = (float)PixelWidth/2/pixelsPerUnit;

		originalTextureScale = textureTransform.localScale;
		
		// At 96 pixels per unit, cropSize is 76 pixels and boundOffset is about 0.396 units.
		cropSize = (int)(cropperUnitLength * pixelsPerUnit);
		boundOffset = (float)cropSize/2/pixelsPerUnit;
		
		boundHeight = originalBoundHeight - boundOffset;
		boundWidth = originalBoundWidth - boundOffset;
		
		// zoomMin scales the shorter side down to the crop square: 768 pixels is 8 units, so
		// zoomMin is 0.8/8 = 0.1.
		if(PixelHeight < PixelWidth)
		{
			zoomMin = cropperUnitLength/(PixelHeight/pixelsPerUnit);
		}
		else
		{
			zoomMin = cropperUnitLength/(PixelWidth/pixelsPerUnit);
		}

		// Images smaller than the crop square, and already cropped ones, start at zoomMin with the
		// bounds recomputed.
		if(PixelWidth < cropSize || PixelHeight < cropSize || isCroppedImage)
		{
			zoomScale = zoomMin;
			textureTransform.localScale = originalTextureScale * zoomScale;
			boundWidth = originalBoundWidth * zoomScale - boundOffset;
			boundHeight = originalBoundHeight * zoomScale - boundOffset;
		}

		// A cropped image locks editing and shows the masks fully opaque without a fade.
		if(isCroppedImage)
		{
			canMove = false;
			mask[0].color = Color.white;
			for(int i=1; i<5; i++)
			{
				mask[i].color = Color.black;
			}
		}
		else
		{
			StartCoroutine("FadeToDark");
		}
	}

	public void Crop(Texture2D texture)
	{
		if(textureTransform == null)
		{
			return;
		}

		// cropLength is the crop side in texture pixels, so 76 at zoom 0.5 gives 152. The offset
		// is negated because moving the image right moves the crop window left across it.
		float cropLength = cropSize/zoomScale, swap, pos_x = -textureTransform.localPosition.x, pos_y = -textureTransform.localPosition.y;
		// Each rotation index remaps the screen offset onto the texture's own axes.
		if(currentRotation == 1)
		{
			swap = pos_x;
			pos_x = -pos_y;
			pos_y = swap;
		}
		else if(currentRotation == 2)
		{
			pos_x = -pos_x;
			pos_y = -pos_y;
		}
		else if(currentRotation == 3)
		{
			swap = pos_x;
			pos_x = pos_y;
			pos_y = -swap;
		}
		// With width 1024, pos_x 1, 96 pixels per unit, zoom 2 and cropLength 38, this gives 512 +
		// (int)(48 - 19) = 541, the left edge of the square.
		pos_x = texture.width/2 + (int)(pos_x*pixelsPerUnit/zoomScale - cropLength/2);
		pos_y = texture.height/2 + (int)(pos_y*pixelsPerUnit/zoomScale - cropLength/2);
		// The rectangle is found in the unrotated texture's axes, and the rotation index is passed
		// on only after the crop.
		CropImage.Crop(texture, (int)cropLength, (int)cropLength, (int)pos_x, (int)pos_y);
		CropImage.Rotate(texture, currentRotation);
	}
	
	public void Rotate()
	{
		StopCoroutine("FadeToDark");
		StartCoroutine("FadeToDark");

		if(textureTransform != null)
		{
			GHTool.StopAnimation(textureTransform.gameObject);
			// currentRotation cycles through 0 to 3, matching the four entries of rotation.
			currentRotation = (currentRotation+1)%4;
			GHTool.RotateTo(textureTransform.gameObject, rotation[currentRotation], 0.5f, 0f, EZAnimation.EASING_TYPE.Spring, null, null);
			
			// A quarter turn swaps the image's width and height, so the bounds swap, are rescaled
			// and the position is clamped again.
			float temp = originalBoundHeight;
			originalBoundHeight = originalBoundWidth;
			originalBoundWidth = temp;
			boundWidth = originalBoundWidth * zoomScale - boundOffset;
			boundHeight = originalBoundHeight * zoomScale - boundOffset;
			
			Vector3 finalPos = textureTransform.localPosition;
			if(finalPos.x > boundWidth)
			{
				finalPos.x = boundWidth;
			}
			if(finalPos.x < -boundWidth)
			{
				finalPos.x = -boundWidth;
			}
			if(finalPos.y > boundHeight)
			{
				finalPos.y = boundHeight;
			}
			if(finalPos.y < -boundHeight)
			{
				finalPos.y = -boundHeight;
			}
			textureTransform.localPosition = finalPos;
		}
	}

	protected void OnDestroy()
	{
		if(textureTransform != null)
		{
			// The texture is put back at the origin with the orientation of index 0.
			textureTransform.localPosition = Vector3.zero;
			textureTransform.localScale *= zoomScale;
			textureTransform.rotation = Quaternion.Euler(rotation[0]);
		}
	}

	/// <summary>
	/// The masks are set to alpha 0, and after one yield the alpha rises by 0.02 every 0.01 s until
	/// mask[0] reaches 1. That is 50 steps, about half a second or more.
	/// </summary>
	IEnumerator FadeToDark()
	{
		if(mask != null)
		{
			Color alphaZero = new Color(1,1,1,0);
			Color alphaZeroBlack = new Color(0,0,0,0);
			
			mask[0].color = alphaZero;
			for(int i=1; i<5; i++)
			{
				mask[i].color = alphaZeroBlack;
			}
			
			yield return new WaitForSeconds(0f);
			
			while(mask[0].color.a < 1.0f)
			{
				alphaZero.a += 0.02f;
				alphaZeroBlack.a += 0.02f;
				
				mask[0].color = alphaZero;
				for(int i=1; i<5; i++)
				{
					mask[i].color = alphaZeroBlack;
				}
				
				yield return new WaitForSeconds(0.01f);
			}
		}
		
		yield return null;
	}
}

/*
 * Hosts the crop screen. It lays out buttons at the edges of the main camera's view, puts the
 * chosen texture on a mesh, and passes crop and rotate requests to the background script.
 * SetTexture must come before Crop, because it stores the texture and sizes both the mesh and the
 * crop bounds. Crop cuts the texture, resizes it to cropSize square, saves the costume and sets
 * the flag that WaitForCrop polls. SwitchCostume picks another unlocked costume that has a sprite
 * and slides it in. The quit alert stays disabled from Start until OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class CustomBossImageCropperScript : MonoBehaviour 
{
	public GameObject textureMesh, cropper, BlackBG;
	public GameObject cropperButton, rotateButton, cameraButton, costumeButton, albumButton;

	public CustomBossCropperBackgroundScript BGScript;

	private Texture2D texture;

	private float meshRatio = 1, meshUnits = 10, pixelsPerUnit;

	public tk2dSprite currentBossCostume;
	public tk2dSprite nextBossCostume;

	private int cropSize = 256, currentBossCostumeIndex;
	private bool isDoneCropping, canSwitchCostume = true;
	private float ScreenHeight = 1.0f, ScreenWidth = 1.0f;

	protected void Start()
	{
		// orthographicSize is half the visible height, so both of these are half-extents in world
		// units.
		ScreenHeight = PlayScene.instance.mainCamera.orthographicSize;
		ScreenWidth = PlayScene.instance.mainCamera.aspect * ScreenHeight;

		if(textureMesh != null)
		{
			textureMesh.transform.parent = PlayScene.instance.HUDCamera.transform;
		}
		
		if(cropperButton != null)
		{
			cropperButton.transform.localPosition = new Vector3(ScreenWidth-0.2f, 0.2f-ScreenHeight, -1);
		}

		// With this spacing the lowest button mirrors the top one. For ScreenHeight 5, space is
		// 3.2 and the buttons sit at y 4.8, 1.6, -1.6 and -4.8.
		float space = (ScreenHeight-0.2f)*2/3;
		
		if(cameraButton != null)
		{
			cameraButton.transform.localPosition = new Vector3(-ScreenWidth+0.2f, ScreenHeight-0.2f, -1);
		}

		if(albumButton != null)
		{
			albumButton.transform.localPosition = new Vector3(-ScreenWidth+0.2f, ScreenHeight-0.2f - space*1, -1);
		}

		if(rotateButton != null)
		{
			rotateButton.transform.localPosition = new Vector3(-ScreenWidth+0.2f, ScreenHeight-0.2f - space*2, -1);
		}

		if(costumeButton != null)
		{
			costumeButton.transform.localPosition = new Vector3(-ScreenWidth+0.2f, ScreenHeight-0.2f - space*3, -1);
		}

		if(currentBossCostume != null)
		{
			currentBossCostume.transform.localPosition = new Vector3(0, -0.52f, -1);
			// The costume index is kept as an integer and turned into a sprite name by appending
			// it to "CustomBossCostume".
			currentBossCostumeIndex = (int)GameModel.instance.playerInfo.customBossCostume;
			currentBossCostume.spriteId = currentBossCostume.GetSpriteIdByName("CustomBossCostume" + currentBossCostumeIndex);
		}

		GameModel.canShowQuitAlert = false;
	}
	
	protected void OnDestroy()
	{
		if(textureMesh != null)
		{
			Destroy(textureMesh);
		}

		GameModel.canShowQuitAlert = true;
	}

	public void SetTexture(Texture2D iTexture, bool iIsCroppedImage)
	{
		texture = iTexture;

		textureMesh.renderer.material.mainTexture = texture;

		UpdateMeshRatio();

		if(BGScript != null)
		{
			BGScript.SetDimensions(texture.width, texture.height, iIsCroppedImage);
		}
	}

	/// <summary>
	/// The mesh scale follows the texture's size and aspect: at 96 pixels per unit, a 1024x768
	/// texture gives meshRatio 768/960 = 0.8 and an x scale of about 1.067.
	/// </summary>
	private void UpdateMeshRatio()
	{
		pixelsPerUnit = Screen.height/(PlayScene.instance.mainCamera.orthographicSize*2);
		meshRatio = texture.height/(pixelsPerUnit*meshUnits);
		textureMesh.transform.localScale = new Vector3(meshRatio*((float)texture.width/texture.height), meshRatio, meshRatio);
	}

	public void Crop()
	{
		if(BlackBG != null)
		{
			// BlackBG is moved 5 units along -z.
			BlackBG.transform.position += new Vector3(0, 0, -5);
		}

		if(BGScript != null)
		{
			// The crop has to happen before the mesh is destroyed and before resizing, because it
			// reads the editor's current position, zoom and rotation.
			BGScript.Crop(texture);
		}

		if(textureMesh != null)
		{
			Destroy(textureMesh);
		}

		// The cropped texture is resized to cropSize by cropSize, which is 256 by default.
		TextureScale.Point(texture, cropSize, cropSize);

		GameModel.instance.playerInfo.SetCustomBossCostume((BossID)currentBossCostumeIndex);

		isDoneCropping = true;
	}
	
	public void Rotate()
	{
		if(BGScript != null)
		{
			BGScript.Rotate();
		}
	}

	public void SwitchCostume()
	{
		if(!canSwitchCostume)
		{
			return;
		}
		canSwitchCostume = false;

		int nextBossCostumeIndex = currentBossCostumeIndex;
		while(true)
		{
			// The index wraps modulo BOSS_ID_COUNT-1. The search stops at the first costume that
			// is unlocked and whose sprite name resolves to an id other than 0.
			nextBossCostumeIndex = (nextBossCostumeIndex+1)%(GHConst.BOSS_ID_COUNT-1);
			BossInfo bossInfo = GameModel.instance.GetBossInfo((BossID)nextBossCostumeIndex);
			if(bossInfo != null)
			{
				if(bossInfo.bossPurchaseState == BossPurchaseState.Unlocked)
				{
					if(currentBossCostume.GetSpriteIdByName("CustomBossCostume" + nextBossCostumeIndex) != 0)
					{
						break;
					}
				}
			}
		}
		
		// If the search comes back to the current costume, nothing is animated.
		if(currentBossCostumeIndex != nextBossCostumeIndex)
		{
			nextBossCostume.spriteId = nextBossCostume.GetSpriteIdByName("CustomBossCostume" + nextBossCostumeIndex);
			currentBossCostumeIndex = nextBossCostumeIndex;

			StartCoroutine(SwitchCostumeAnimate());
		}
	}

	/// <summary>
	/// The current sprite slides out to the right while the next one comes in from the left. After
	/// 0.7 s both are snapped into place and the current sprite takes the new id, so it can be slid
	/// back in on the next switch.
	/// </summary>
	IEnumerator SwitchCostumeAnimate()
	{
		float offset = 0.5f, timeToSwitch = 0.5f;
		Vector3 leftPos = new Vector3(-ScreenWidth - offset, -0.52f, -1), midPos = new Vector3(0, -0.52f, -1), rightPos = new Vector3(ScreenWidth + offset, -0.52f, -1);

		currentBossCostume.transform.localPosition = midPos;
		nextBossCostume.transform.localPosition = leftPos;

		GHTool.MoveTo(currentBossCostume.gameObject, rightPos, timeToSwitch, 0f, EZAnimation.EASING_TYPE.Spring);
		GHTool.MoveTo(nextBossCostume.gameObject, midPos, timeToSwitch, 0f, EZAnimation.EASING_TYPE.Spring);

		yield return new WaitForSeconds(timeToSwitch + 0.2f);

		GHTool.StopAnimation(currentBossCostume.gameObject);
		GHTool.StopAnimation(nextBossCostume.gameObject);
		currentBossCostume.transform.localPosition = rightPos;
		nextBossCostume.transform.localPosition = midPos;
		currentBossCostume.spriteId = nextBossCostume.spriteId;
		
		canSwitchCostume = true;
	}

	/// <summary>
	/// A caller can yield on this to wait for Crop. It checks the flag every half second.
	/// </summary>
	public IEnumerator WaitForCrop()
	{
		while(!isDoneCropping)
		{
			yield return new WaitForSeconds(.5f);
		}
		
		yield return null;
	}
}

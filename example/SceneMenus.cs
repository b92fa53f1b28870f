// The host's part of the scene: Menus objects and their blank placeholder prefabs, built in code.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scene
{
	/// <summary>
	/// A boss menu entry with its icon, name, price and tap area; the menu calls InitScript with
	/// its boss.
	/// </summary>
	public static BossMenuItemScript BuildBossMenuItem()
	{
		GameObject itemGO = new GameObject("BossMenuItem");
		BossMenuItemScript item = itemGO.AddComponent<BossMenuItemScript>();
		List<string> icons = new List<string>();
		foreach (BossID bossID in new BossID[] { BossID.BossJoeTeacher, BossID.BossJack, BossID.BossCustom })
		{
			icons.Add("hudStore" + bossID);
		}
		item.bossIcon = AddSprite(NewMenuPart("BossIcon", itemGO), icons);
		item.bossName = NewMenuPart("BossName", itemGO).AddComponent<SpriteText>();
		item.costIcon = AddSprite(NewMenuPart("CostIcon", itemGO), new List<string> { "hudDiamondIcon", "hudCoinIcon" });
		item.costLabel = NewMenuPart("CostLabel", itemGO).AddComponent<SpriteText>();
		item.clickArea = NewMenuPart("ClickArea", itemGO).AddComponent<UIButton>();
		return item;
	}

	/// <summary>
	/// The custom boss banner: face, costume body, name, and the PLAY and EDIT tap areas.
	/// </summary>
	public static BossMenuBannerScript BuildBossMenuBanner()
	{
		GameObject bannerGO = new GameObject("BossMenuBanner");
		BossMenuBannerScript banner = bannerGO.AddComponent<BossMenuBannerScript>();
		banner.faceTextureGO = NewMenuPart("FaceTexture", bannerGO);
		banner.faceTextureGO.AddComponent<Renderer>();
		banner.bossIcon = AddSprite(NewMenuPart("BossIcon", bannerGO), new List<string> { "hudStore" + BossID.BossCustom });
		banner.bossName = NewMenuPart("BossName", bannerGO).AddComponent<SpriteText>();
		banner.clickAreaPlay = NewMenuPart("ClickAreaPlay", bannerGO).AddComponent<UIButton>();
		banner.clickAreaEdit = NewMenuPart("ClickAreaEdit", bannerGO).AddComponent<UIButton>();
		banner.bossBody = AddSprite(NewMenuPart("BossBody", bannerGO), CostumeNames());
		banner.PLAY = NewMenuPart("PLAY", bannerGO).AddComponent<SpriteText>();
		banner.EDIT = NewMenuPart("EDIT", bannerGO).AddComponent<SpriteText>();
		return banner;
	}

	/// <summary>
	/// A custom boss face: its Start shows the player's face, loading it from CUSTOM_FACE_PATH once.
	/// </summary>
	public static BossCustomFaceScript BuildCustomBossFace()
	{
		GameObject faceGO = new GameObject("CustomBossFace");
		faceGO.AddComponent<Renderer>();
		return faceGO.AddComponent<BossCustomFaceScript>();
	}

	/// <summary>
	/// The photo cropper screen over the play scene (build that first): the photo's mesh, the
	/// cropper, buttons, costume sprites, and a background over the whole view that takes the
	/// touches PlaySceneController hands it, with its five masks.
	/// </summary>
	public static CustomBossImageCropperScript BuildCustomBossCropper()
	{
		GameObject screenGO = new GameObject("CustomBossCropper");
		CustomBossImageCropperScript screen = screenGO.AddComponent<CustomBossImageCropperScript>();
		screen.textureMesh = NewMenuPart("TextureMesh", screenGO);
		screen.textureMesh.AddComponent<Renderer>();
		screen.cropper = NewMenuPart("Cropper", screenGO);
		screen.BlackBG = NewMenuPart("BlackBG", screenGO);
		screen.cropperButton = NewMenuPart("CropperButton", screenGO);
		screen.rotateButton = NewMenuPart("RotateButton", screenGO);
		screen.cameraButton = NewMenuPart("CameraButton", screenGO);
		screen.costumeButton = NewMenuPart("CostumeButton", screenGO);
		screen.albumButton = NewMenuPart("AlbumButton", screenGO);
		screen.currentBossCostume = AddSprite(NewMenuPart("CurrentBossCostume", screenGO), CostumeNames());
		screen.nextBossCostume = AddSprite(NewMenuPart("NextBossCostume", screenGO), CostumeNames());

		GameObject backgroundGO = NewBox("CropperBackground", screenGO, Vector3.zero, new Vector3(100, 100, 1));
		CustomBossCropperBackgroundScript background = backgroundGO.AddComponent<CustomBossCropperBackgroundScript>();
		background.textureTransform = screen.textureMesh.transform;
		for (int i = 0; i < background.mask.Length; i++)
		{
			background.mask[i] = AddSprite(NewMenuPart("Mask" + i, backgroundGO), new List<string>());
		}
		background.cropperReticle = screen.cropper;
		background.cropperButton = screen.cropperButton;
		screen.BGScript = background;
		return screen;
	}

	/// <summary>
	/// The custom boss's name at the top of the view; a touch on it opens the keyboard.
	/// </summary>
	public static CustomBossRenameScript BuildCustomBossRename()
	{
		GameObject renameGO = NewBox("CustomBossRename", null, new Vector3(0, 4, 0), new Vector3(4, 1, 1));
		CustomBossRenameScript rename = renameGO.AddComponent<CustomBossRenameScript>();
		rename.currentName = NewMenuPart("CurrentName", renameGO).AddComponent<SpriteText>();
		return rename;
	}

	// Costumes are drawn for the bosses that are not custom: "CustomBossCostume<BossID number>".
	private static List<string> CostumeNames()
	{
		return new List<string> { "CustomBossCostume" + (int)BossID.BossJoeTeacher, "CustomBossCostume" + (int)BossID.BossJack };
	}

	private static GameObject NewMenuPart(string iName, GameObject iParent)
	{
		GameObject partGO = new GameObject(iName);
		partGO.transform.parent = iParent.transform;
		partGO.transform.localPosition = Vector3.zero;
		return partGO;
	}
}

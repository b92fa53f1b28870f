using System;
using System.IO;
using UnityEngine;
using Xunit;

// Boss menus and the custom boss screens, built by the example's Scene code.
public class MenuTests
{
	static PlayerInfo Player { get { return GameModel.instance.playerInfo; } }

	// A test that fails while Spanish is on leaves no other test in Spanish.
	public MenuTests()
	{
		GameModel.language = Language.English;
	}

	static string SpriteName(tk2dSprite iSprite) { return iSprite.spriteNames[iSprite.spriteId]; }

	// A photo whose pixel (x, y) holds its own coordinates as red and green.
	static Texture2D Photo()
	{
		Texture2D photo = new Texture2D(320, 240);
		// Colors are not clamped here, so a cut pixel's red and green give the source pixel it
		// came from.
		for (int y = 0; y < 240; y++) for (int x = 0; x < 320; x++) photo.SetPixel(x, y, new Color(x, y, 0));
		return photo;
	}

	static void AssertPixel(Texture2D iTexture, int iX, int iY, float iR, float iG)
	{
		Color c = iTexture.GetPixel(iX, iY);
		Assert.Equal(new Vector2(iR, iG), new Vector2(c.r, c.g));
	}

	// The play scene at 80 pixels a world unit (a 64-pixel cropper), with the cropper screen on it.
	static CustomBossImageCropperScript StartCropper(Texture2D iPhoto)
	{
		Host.Reset();
		// The height sets the 80 pixels a unit that the finger offsets below rely on.
		Screen.height = 800;
		Scene.BuildGameModel();
		Scene.BuildPlayScene();
		CustomBossImageCropperScript screen = Scene.BuildCustomBossCropper();
		Host.Frame();
		screen.SetTexture(iPhoto, false);
		return screen;
	}

	// One frame of fingers 0, 1... at screen offsets (x, y) from the centre, right of the boss.
	static void Fingers(TouchPhase iPhase, params float[] iXY)
	{
		Touch[] touches = new Touch[iXY.Length / 2];
		for (int i = 0; i < touches.Length; i++)
		{
			touches[i] = new Touch { fingerId = i, phase = iPhase, position = new Vector2(Screen.width / 2f + iXY[2 * i], Screen.height / 2f + iXY[2 * i + 1]) };
		}
		Host.SetTouches(touches);
		Host.Frame();
		// Touches are cleared after the frame, so each finger lasts exactly one frame.
		Host.SetTouches();
	}

	static void Gesture(float[] iFrom, float[] iTo)
	{
		Fingers(TouchPhase.Began, iFrom);
		Fingers(TouchPhase.Moved, iTo);
		Fingers(TouchPhase.Ended, iTo);
	}

	[Fact]
	public void BossInfoNamesByLanguageAndUnlockTellsAfterTheChange()
	{
		Host.Reset();
		Scene.BuildGameModel();
		BossInfo joe = GameModel.instance.GetBossInfo(BossID.BossJoeTeacher);
		GameModel.SetLanguage(Language.Spanish);
		string spanish = joe.GetBossName() + ": " + joe.GetBossDescription();
		GameModel.SetLanguage(Language.English);
		Assert.Equal("Joe el Profesor: Pone deberes todos los fines de semana.", spanish);
		Assert.Equal("Joe the Teacher: He gives homework every weekend.", joe.GetBossName() + ": " + joe.GetBossDescription());

		BossInfo jack = GameModel.instance.GetBossInfo(BossID.BossJack);
		string told = null;
		// The state is read when the delegate fires. "Unlocked" shows it has already changed by
		// then.
		BossInfo.BossUnlockedDelegate handler = iBossID => told = iBossID + " " + jack.bossPurchaseState;
		BossInfo.bossUnlockedDelegate += handler;
		jack.UnlockBoss();
		// The delegate is static. Removing the handler keeps this test's closure out of later
		// tests.
		BossInfo.bossUnlockedDelegate -= handler;
		Assert.Equal("BossJack Unlocked", told);
	}

	[Fact]
	public void LockedBossItemShowsDiamondsOverCoinsTapsAndUnlocks()
	{
		Host.Reset();
		Scene.BuildGameModel();
		Scene.BuildPlayPrefabs();
		BossMenuItemScript item = Scene.BuildBossMenuItem();
		BossID tapped = BossID.None;
		item.InitScript(BossID.BossJack, iBossID => tapped = iBossID);

		Assert.Equal("hudStoreBossJack", SpriteName(item.bossIcon));
		Assert.Equal("Jack", item.bossName.Text);
		Assert.Equal(GHConst.COLOR_DISABLED, item.bossIcon.color);
		// Jack costs 2000 coins or 10 diamonds: the diamonds are shown, in the diamond font.
		Assert.Equal("10", item.costLabel.Text);
		Assert.Equal("hudDiamondIcon", SpriteName(item.costIcon));
		Assert.Same(GameModel.instance.fontModel.diamondFatFont, item.costLabel.font);
		item.clickArea.Tap();
		Assert.Equal(BossID.BossJack, tapped);

		item.PlayUnlockBossAnimation();
		Assert.Equal(GHConst.COLOR_REGULAR, item.bossIcon.color);
		Assert.Equal(GHConst.COLOR_HIDDEN, item.costLabel.Color);
		Assert.Equal("soundPurchase", Host.playedSounds[0].clipName);
	}

	[Fact]
	public void UnlockedBossItemHidesPriceRenamesOnLanguageAndMissingInfoGetsNoTap()
	{
		Host.Reset();
		Scene.BuildGameModel();
		BossMenuItemScript joe = Scene.BuildBossMenuItem();
		joe.InitScript(BossID.BossJoeTeacher, null);
		Assert.Equal(GHConst.COLOR_HIDDEN, joe.costIcon.color);
		GameModel.SetLanguage(Language.Spanish);
		joe.UpdateLanguage();
		GameModel.SetLanguage(Language.English);
		Assert.Equal("Joe el Profesor", joe.bossName.Text);
		Assert.NotNull(joe.bossName.font);

		BossMenuItemScript edit = Scene.BuildBossMenuItem();
		bool tapped = false;
		// BossEdit has no info, so the item keeps BossID.None and passes no tap on.
		edit.InitScript(BossID.BossEdit, iBossID => tapped = true);
		edit.clickArea.Tap();
		Assert.False(tapped);
		Assert.Equal(BossID.None, edit.bossID);
	}

	[Fact]
	public void BannerPlaysEditsRelabelsAndShowsFaceAndCostume()
	{
		Host.Reset();
		Scene.BuildGameModel();
		Player.SetCustomBossName("Mr Boss");
		BossMenuBannerScript banner = Scene.BuildBossMenuBanner();
		BossID tapped = BossID.None;
		banner.InitScript(BossID.BossCustom, iBossID => tapped = iBossID);
		Assert.Equal("Mr Boss PLAY EDIT", banner.bossName.Text + " " + banner.PLAY.Text + " " + banner.EDIT.Text);
		Assert.False(banner.faceTextureGO.activeSelf);

		banner.clickAreaPlay.Tap();
		Assert.Equal(BossID.BossCustom, tapped);
		banner.clickAreaEdit.Tap();
		Assert.Equal(BossID.BossEdit, tapped);

		TextAsset englishFont = banner.PLAY.font;
		GameModel.SetLanguage(Language.Spanish);
		Assert.Equal("JUGAR EDITAR", banner.PLAY.Text + " " + banner.EDIT.Text);
		// The language change swaps the font as well as the text.
		Assert.NotSame(englishFont, banner.PLAY.font);
		GameModel.SetLanguage(Language.English);

		Texture2D face = new Texture2D(2, 2);
		Player.SetCustomFace(face);
		Player.SetCustomBossCostume(BossID.BossJack);
		banner.RefreshFaceImage();
		Assert.True(banner.faceTextureGO.activeSelf);
		Assert.Same(face, banner.faceTextureGO.renderer.material.mainTexture);
		Assert.Equal("CustomBossCostume1", SpriteName(banner.bossBody));
	}

	[Fact]
	public void FaceLoadsFromThePngOnceThenIsReusedAndNoFileIsTold()
	{
		Host.Reset();
		Scene.BuildGameModel();
		// 2x1 PNG: red, then blue.
		File.WriteAllBytes(Player.CUSTOM_FACE_PATH, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAABCAYAAAD0In+KAAAADklEQVR42mP4z8AAQv8BD/kD/Zh51wAAAAAASUVORK5CYII="));
		BossCustomFaceScript face = Scene.BuildCustomBossFace();
		Assert.True(Host.RunUntil(() => Player.customBossFace != null));
		Texture2D loaded = Player.customBossFace;
		Assert.Equal(Color.red, loaded.GetPixel(0, 0));
		Assert.Equal(Color.blue, loaded.GetPixel(1, 0));
		Assert.Same(loaded, face.renderer.material.mainTexture);

		File.Delete(Player.CUSTOM_FACE_PATH);
		// With the file gone, the new face still gets the texture loaded before, so the file is
		// not read again.
		BossCustomFaceScript again = Scene.BuildCustomBossFace();
		Host.Frame();
		Assert.Same(loaded, again.renderer.material.mainTexture);

		Player.SetCustomFace(null);
		TextWriter stdout = Console.Out;
		StringWriter output = new StringWriter();
		// The missing-face message only reaches the console, so output is captured for the check.
		Console.SetOut(output);
		try
		{
			Scene.BuildCustomBossFace();
			Host.Frame();
		}
		finally { Console.SetOut(stdout); }
		Assert.Contains("NO TEXTURE OR PNG", output.ToString());
	}

	[Fact]
	public void PhotoPannedAndZoomedByTouchesIsCutUnderTheCropper()
	{
		Texture2D photo = Photo();
		CustomBossImageCropperScript screen = StartCropper(photo);
		Assert.False(GameModel.canShowQuitAlert);

		// Pan by 22 pixels (0.275 units) left and up, then spread two fingers from 80 to 144 pixels.
		Gesture(new float[] { 300, 100 }, new float[] { 278, 122 });
		// Finger 0 stays put while finger 1 moves from 80 to 144 pixels away.
		Gesture(new float[] { 300, 0, 380, 0 }, new float[] { 300, 0, 444, 0 });
		screen.Crop();

		// Zoom 1.8^2 = 3.24: the cropper's 64 pixels cover 19 of the photo's, from (157, 104).
		Assert.Equal(new Vector2(256, 256), new Vector2(photo.width, photo.height));
		AssertPixel(photo, 0, 0, 157, 104);
		AssertPixel(photo, 255, 255, 175, 122);

		// The back button's quit alert waits until the screen is gone.
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.Null(GameObject.Find("AlertPanel"));
		// Destroy takes effect at the end of the frame, so one frame passes before the key is
		// pressed.
		UnityEngine.Object.Destroy(screen.gameObject);
		Host.Frame();
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.NotNull(GameObject.Find("AlertPanel"));
	}

	[Fact]
	public void CropperClampsPanAndZoomAndSwapsBoundsOnRotate()
	{
		CustomBossImageCropperScript screen = StartCropper(Photo());
		Transform photo = screen.textureMesh.transform;

		// 320x240 pixels are 4x3 units: the 0.8 cropper may go 1.6 sideways and 1.1 up.
		Gesture(new float[] { 200, -160 }, new float[] { 400, 40 });
		Assert.Equal(1.6f, photo.localPosition.x, 4);
		Assert.Equal(1.1f, photo.localPosition.y, 4);
		screen.Rotate();
		// Turned, the photo's width becomes 3 units, so x is held at 1.1.
		Assert.Equal(1.1f, photo.localPosition.x, 4);

		// Zoom is held between 5 and the size where the short side fills the cropper (0.8/3).
		Gesture(new float[] { 200, -160, 280, -160 }, new float[] { 200, -160, 600, -160 });
		Assert.Equal(0.3f * 5, photo.localScale.y, 4);
		Gesture(new float[] { 200, -160, 600, -160 }, new float[] { 200, -160, 280, -160 });
		// Pinching back by 5 lands below the floor, so the photo is held where its 3 units fill
		// the 0.8 cropper.
		Assert.Equal(0.3f * 0.8f / 3, photo.localScale.y, 4);
		// At that zoom the sides are 0.8 and 1.067 units. Only the long one, now upright, can
		// move: (1.067 - 0.8) / 2 = 0.1333.
		Assert.Equal(0, photo.localPosition.x, 4);
		Assert.Equal(0.1333f, photo.localPosition.y, 4);
	}

	[Fact]
	public void CostumesSkipLockedAndUndrawnBossesAndTheCropTurnsWithTheCropper()
	{
		CustomBossImageCropperScript screen = StartCropper(Photo());
		// Jack is locked, the custom boss has no costume sprite and BossEdit no info: Joe stays.
		screen.SwitchCostume();
		Host.Run(1);
		Assert.Equal("CustomBossCostume0", SpriteName(screen.currentBossCostume));

		GameModel.instance.GetBossInfo(BossID.BossJack).UnlockBoss();
		UnityEngine.Object.Destroy(screen.gameObject);
		Texture2D photo = Photo();
		screen = Scene.BuildCustomBossCropper();
		Host.Frame();
		screen.SetTexture(photo, false);
		string seen = "";
		for (int i = 0; i < 3; i++)
		{
			screen.SwitchCostume();
			Host.Run(1);
			// Dropping the 17 letters of "CustomBossCostume" leaves the number. "101" is Jack,
			// Joe, Jack, wrapping round.
			seen += SpriteName(screen.currentBossCostume).Substring(17);
		}
		Assert.Equal("101", seen);

		screen.Rotate();
		screen.Crop();
		// At zoom 1 the 0.8-unit cropper is 64 pixels: 160 - 32 = 128 and 120 - 32 = 88.
		Assert.Equal(BossID.BossJack, Player.customBossCostume);
		// The 64-pixel square at the centre, (128, 88) to (191, 151), turned a quarter clockwise.
		AssertPixel(photo, 0, 0, 191, 88);
		AssertPixel(photo, 255, 255, 128, 151);
	}

	[Fact]
	public void NameTypedOnOneKeyboardIsCutTo24AndEmptyShowsTheDefault()
	{
		Host.Reset();
		Scene.BuildGameModel();
		Scene.BuildPlayScene();
		CustomBossRenameScript rename = Scene.BuildCustomBossRename();
		Host.Frame();
		Assert.Equal("Name your boss!", rename.currentName.Text);

		// The name sits 4 units above the centre: 256 pixels at 64 a unit.
		Fingers(TouchPhase.Began, 0, 256);
		TouchScreenKeyboard keyboard = TouchScreenKeyboard.lastOpened;
		// A second touch on the name reuses the keyboard already open.
		Fingers(TouchPhase.Ended, 0, 256);
		Fingers(TouchPhase.Began, 0, 256);
		Assert.Same(keyboard, TouchScreenKeyboard.lastOpened);
		keyboard.text = "The Very Big Boss Of The Office";
		keyboard.done = true;
		Host.Run(0.2f);
		// "The Very Big Boss Of The" is exactly 24 characters.
		Assert.Equal("The Very Big Boss Of The", Player.customBossName);
		Assert.Equal(Player.customBossName, rename.currentName.Text);

		// A cancelled edit keeps the saved name.
		Fingers(TouchPhase.Began, 0, 256);
		TouchScreenKeyboard.lastOpened.text = "Nobody";
		TouchScreenKeyboard.lastOpened.wasCanceled = true;
		Host.Run(0.2f);
		Assert.Equal("The Very Big Boss Of The", Player.customBossName);
		Assert.Equal(Player.customBossName, rename.currentName.Text);

		Fingers(TouchPhase.Began, 0, 256);
		// An empty name is saved as empty, while the label shows the default.
		TouchScreenKeyboard.lastOpened.text = "";
		TouchScreenKeyboard.lastOpened.done = true;
		Host.Run(0.2f);
		Assert.Equal("", Player.customBossName);
		Assert.Equal("Name your boss!", rename.currentName.Text);
	}
}

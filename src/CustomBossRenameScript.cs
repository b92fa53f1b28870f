/*
 * Shows the saved boss name on a label and falls back to defaultName when it is empty. A touch
 * opens the on-screen keyboard. CheckInput polls the keyboard and then saves the text, cut to 24
 * characters.
 */
using UnityEngine;
using System.Collections;

public class CustomBossRenameScript : CustomBossButtonScript 
{
	public SpriteText currentName;
	public string defaultName = "Name your boss!";

	private TouchScreenKeyboard keyboard;
	private bool alreadyClicked;

	private void Start()
	{
		if(currentName != null)
		{
			currentName.Text = GameModel.instance.playerInfo.customBossName;

			if(currentName.Text == string.Empty)
			{
				currentName.Text = defaultName;
			}
		}
	}
	
	public override void TouchAction(GameObject iTouchedGO, int index, Vector3 iBeganPos, Vector3 iCurrentPos, CustomBossButtonScript.TouchType iTouchType)
	{
		// alreadyClicked blocks further keyboards until CheckInput sees the current one close.
		if(alreadyClicked == false)
		{
			alreadyClicked = true;
			keyboard = TouchScreenKeyboard.Open(GameModel.instance.playerInfo.customBossName, TouchScreenKeyboardType.NamePhonePad, false, false, false, false, "Name your boss!");
			
			if(keyboard != null)
			{
				StartCoroutine(CheckInput());
			}
		}
    }

	protected IEnumerator CheckInput()
	{
		// The keyboard is checked every 0.1 s until it is done or cancelled.
		while(keyboard.done == false && keyboard.wasCanceled == false)
		{
			yield return new WaitForSeconds(.1f);
		}
		alreadyClicked = false;

		// A cancelled edit is dropped and the saved name kept.
		if(keyboard.wasCanceled)
		{
			yield break;
		}

		string name = keyboard.text;
		if(name.Length > 24)
		{
			name = name.Substring(0, 24);
		}
		
		GameModel.instance.playerInfo.SetCustomBossName(name);

		if(currentName != null)
		{
			currentName.Text = name;

			if(currentName.Text == string.Empty)
			{
				currentName.Text = defaultName;
			}
		}
		
		yield return null;
	}
}

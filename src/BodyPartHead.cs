/*
 * Extends BodyPart for the head. It switches a separate expression sprite to frames named
 * Expression_<expression>_<level>. Wound sequences on the head update the hair and face-accessory
 * sprites instead of the head sprite itself.
 */
using UnityEngine;

public class BodyPartHead : BodyPart 
{
    public GameObject hairGO;
    public GameObject faceAccessoryGO;
	
	public tk2dSprite expressionSprite;
	
	public BossExpression currentExpression = BossExpression.None;
	
	public bool SetExpression(BossExpression iExpression, int iExpressionLevel) 
	{
		// Already that expression, don't have to set
		if(currentExpression == iExpression)
		{
			return false;
		}

		// Recorded before the sprite lookup. After a failed lookup, a repeat call with the same
		// expression returns false without retrying, and a new level for the current expression is
		// also ignored.
		currentExpression = iExpression;
		
		bool settingExpressionSuccess = false;
		string foundName = GetExpressionByLevel(iExpression, iExpressionLevel);
		int spriteID = expressionSprite.GetSpriteIdByName(foundName);
		if(spriteID != 0)
		{
			expressionSprite.spriteId = spriteID;
			settingExpressionSuccess = true;
		}
		return settingExpressionSuccess;
	}
	
	private string GetExpressionByLevel(BossExpression iExpression, int iExpressionLevel) 
	{
		string foundName = "Expression_" + iExpression.ToString() + "_" + iExpressionLevel;
		return foundName;
	}

	
	/// <summary>
	/// Does not call the base version, so the head sprite stays unchanged; sequence 3 tries Hair3,
	/// then Hair2, Hair1 and Hair0, and the same for HeadAccessory.
	/// </summary>
	public override void SetWoundSequence(int iSequence) 
	{
        SetAccessorySequence(hairGO, "Hair", iSequence);
        SetAccessorySequence(faceAccessoryGO, "HeadAccessory", iSequence);
	}
    protected virtual void SetAccessorySequence(GameObject iAccessoryGO, string iSpriteName, int iSequence)
    {
        // A missing accessory object or sprite component is skipped, so a head without hair still
        // updates its face accessory.
        if (iAccessoryGO != null)
        {
			tk2dSprite accessorySprite = iAccessoryGO.GetComponent<tk2dSprite>();
			if(accessorySprite != null) 
			{
				int spriteID = accessorySprite.GetSpriteIdByName(iSpriteName + iSequence);
				if(spriteID != 0)
				{
					accessorySprite.spriteId = spriteID;
				}
				else
				{
					for(int i = iSequence - 1; i >= 0; i--)
					{
                		spriteID = accessorySprite.GetSpriteIdByName(iSpriteName + i);
						if(spriteID != 0)
						{
							accessorySprite.spriteId = spriteID;
							break;
						}
					}
				}
			}
        }
    }
}

// Stand-in for 2D Toolkit's tk2dSprite: a sprite whose collection is a plain list of sprite names.
// Host: fill spriteNames; a sprite's id is its index there. The game code reads id 0 as "no such
// sprite", so put a blank name first.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();
	public int spriteId;
	public Color color = Color.white;

	// The index of that name in the collection, 0 when it is not there.
	public int GetSpriteIdByName(string iName)
	{
		int id = spriteNames.IndexOf(iName);
		return id < 0 ? 0 : id;
	}
}

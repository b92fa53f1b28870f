// The host's part of the scene: Model objects and their blank placeholder prefabs, built in code.
using UnityEngine;

public static partial class Scene
{
	/// <summary>The object that holds the game model; its Awake creates the rest.</summary>
	public static GameModel BuildGameModel()
	{
		GameObject modelGO = new GameObject("GameModel");
		return modelGO.AddComponent<GameModel>();
	}
}

// The start: the engine's part only. It builds the scene's objects and placeholder prefabs, as Unity would
// load the play scene, and runs frames for a while; all the game does from there is the game's own code.
using UnityEngine;

public static class Example
{
	public static void Main(string[] iArgs)
	{
		Host.Reset();
		BuildStartScene();
		// Real time, so the server's answers can arrive.
		Host.RunUntil(() => false, 3f);
	}

	/// <summary>The play scene as Unity would load it: the game model, then the play scene with its boss.</summary>
	public static void BuildStartScene()
	{
		Application.platform = RuntimePlatform.Android;
		Scene.BuildGameModel();
		Scene.BuildPlayScene();
		Scene.BuildPitchforkManager();
	}
}

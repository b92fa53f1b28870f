using Xunit;

// The engine stand-in is one static scene: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

internal static class TestDefaults
{
	// Tests that start no server stand-in send the game's requests to a closed loopback port, never out.
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void PointServerAtLoopback()
	{
		System.Environment.SetEnvironmentVariable("GH_SERVER_URL", "http://127.0.0.1:9/");
	}
}

public static class GameServer
{
	public static void Main(string[] iArgs) {}
}

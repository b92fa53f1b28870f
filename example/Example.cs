public static class Example
{
	public static void Main(string[] iArgs) {}
}

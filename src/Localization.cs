using System.Collections.Generic;

/// <summary>
/// The game's strings by id, one entry per Language in enum order.
/// </summary>
public class Localization
{
	private static readonly Dictionary<int, string[]> strings = new Dictionary<int, string[]>
	{
		{ 103, new string[] { "Store", "Tienda" } },
		{ 140, new string[] { "PLAY", "JUGAR" } },
		{ 141, new string[] { "EDIT", "EDITAR" } },
		{ 144, new string[] { "The store is not ready. Please try again later.", "La tienda no está lista. Inténtalo más tarde." } },
	};

	public static string GetLocalizedString(int iStringID)
	{
		return strings[iStringID][(int)GameModel.language];
	}
}

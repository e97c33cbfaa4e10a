using ClientServerCommunication;

/// <summary>
/// Sends usage statistics to the game's server.
/// </summary>
public static class Onliner
{
	/// <summary>
	/// Sends one stat line with this device's id; an empty line marks a profile load.
	/// </summary>
	public static void sendStat(string text)
	{
		GameServer.SendStat(Static.GetUniqueID(), text);
	}
}

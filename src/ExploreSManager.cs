using UnityEngine;

/// <summary>
/// Manager of an explore scene: the story map level being played (episode and level) and the key
/// its saved state and unlock stamp are kept under in the profile.
/// </summary>
public class ExploreSManager : SceneManager {
	public static int currentEpisode;
	public static int currentLevel;

	/// <summary>
	/// Key of a story level in PPlayer.savedScenarios and PPlayer.scenariosUnlock, e.g. "ep2:3";
	/// negative levels (side maps) keep their sign, "ep2:-1".
	/// </summary>
	public static string getScenID (int episode, int level) {
		return "ep" + episode + ":" + level;
	}

	public static string getScenID (Vector2 map) {
		return getScenID((int) map.x, (int) map.y);
	}
}

/*
 * Static sound switches on AudioController. The sfx and music flags gate playback and set their
 * category volumes to 1 or 0. The scene's instance supplies the explore and battle music clip
 * names.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance;
	
	public string exploreClipName;
	public string battleClipName;
	
	private static bool sfx;
	private static bool music;
	
	void Awake () {
		instance = this;
	}
	void OnDestroy () {
		instance = null;
	}
	
	public static void Play(string clipName, Vector3 position, float volume = 1) {
		if(!sfx) return;
		// A sound at a point the camera can't see plays at half volume, so 1 becomes 0.5.
		float distanceVolume = GameCamera.ScreenContainsPoint(position) ? volume : volume * 0.5f;
		AudioController.Play(clipName, distanceVolume);
	}

	public static bool ToggleSFX () {
		SetSFX(!sfx);
		return sfx;
	}
	public static bool ToggleMusic () {
		SetMusic(!music);
		return music;
	}

	public static void SetSFX(bool enabled) {
		sfx = enabled;
		AudioController.SetCategoryVolume("SFX", enabled ? 1 : 0);
	}
	public static void SetMusic(bool enabled) {
		music = enabled;
		AudioController.SetCategoryVolume("Music", enabled ? 1 : 0);
		if(!enabled) AudioController.StopMusic();
		else AudioController.PlayMusic(instance.exploreClipName);
	}
	public static void CheckMusic(bool battle = false) {
		// Plays the battle clip when battle is true and the explore clip otherwise. Does nothing
		// while music is off.
		if(music) AudioController.PlayMusic(battle ? instance.battleClipName : instance.exploreClipName);
	}
}

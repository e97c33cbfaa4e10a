// Stand-in for AudioController of the ClockStone Audio Toolkit (audio asset): nothing is heard;
// it keeps the category volumes, the music playing and every sound played with its volume.
using System.Collections.Generic;

public static class AudioController
{
	public struct PlayedSound
	{
		public string name;
		public float volume;

		public PlayedSound(string name, float volume)
		{
			this.name = name;
			this.volume = volume;
		}
	}

	static readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();

	/// <summary>
	/// Every sound played, oldest first.
	/// </summary>
	public static readonly List<PlayedSound> played = new List<PlayedSound>();

	/// <summary>
	/// The music track playing, or null.
	/// </summary>
	public static string currentMusic { get; private set; }

	public static void Play(string audioID, float volume)
	{
		played.Add(new PlayedSound(audioID, volume));
	}

	public static void PlayMusic(string audioID)
	{
		currentMusic = audioID;
	}

	public static void StopMusic()
	{
		currentMusic = null;
	}

	public static void SetCategoryVolume(string name, float volume)
	{
		categoryVolumes[name] = volume;
	}

	/// <summary>
	/// A category's volume; 1 until it is set.
	/// </summary>
	public static float GetCategoryVolume(string name)
	{
		float volume;
		return categoryVolumes.TryGetValue(name, out volume) ? volume : 1f;
	}
}

// Unity's part: builds what the game's boot scene holds, with the values the scene would give each
// component (scenes are not written, so this is their plainest working form).
using UnityEngine;
using Pathfinding;

public static class BootScene
{
	public static Static Build()
	{
		// Built inactive so that every value is set before the first Awake, as a loaded scene does.
		GameObject root = new GameObject("Static");
		root.SetActive(false);
		Static stat = root.AddComponent<Static>();
		stat.Player = root.AddComponent<Player>();
		stat.serializer = Resources.Load<Serializer>("data");
		stat.Pathfinding = root.AddComponent<AstarPath>();

		GameObject camera = NewChild<Camera>(root, "Main Camera").gameObject;
		camera.tag = "MainCamera";
		stat.MainCamera = camera.AddComponent<GameCamera>();

		stat.story = NewChild<GlobalMapManager>(root, "Story");
		GameObject story = stat.story.gameObject;
		for (int e = 0; e < 3; e++)
		{
			GlobalMapManager.Episode episode = new GlobalMapManager.Episode();
			for (int n = 0; n < 5; n++)
			{
				GameObject node = new GameObject("Node" + e + "_" + n);
				node.transform.parent = story.transform;
				node.transform.position = new Vector3(e * 20 + n * 4, 0, n * 3);
				episode.pathNodes.Add(node.transform);
			}
			stat.story.episodes.Add(episode);
		}

		StandIn.SetField(stat, "guiPrefab", GUIView.BuildGUIPrefab());
		StandIn.SetField(stat, "poolsPrefab", GUIView.BuildPoolsPrefab());

		DataLoader loader = root.AddComponent<DataLoader>();
		loader.DefaultProfile = StartingProfile(stat);
		loader.DefaultScene = "NewCity";
		root.AddComponent<Production>();
		SoundManager sound = root.AddComponent<SoundManager>();
		sound.exploreClipName = "Explore";
		sound.battleClipName = "Battle";

		GameObject loading = new GameObject("Loading");
		loading.SetActive(false);
		LoadingScene screen = loading.AddComponent<LoadingScene>();
		StandIn.SetField(screen, "mainSlider", NewChild<UISlider>(loading, "MainBar"));
		StandIn.SetField(screen, "secondSlider", NewChild<UISlider>(loading, "SecondBar"));
		StandIn.SetField(screen, "particles", NewChild<ParticleSystem>(loading, "Particles"));
		StandIn.SetField(screen, "panel", NewChild<UIPanel>(loading, "Panel"));

		root.SetActive(true);
		loading.SetActive(true);
		return stat;
	}

	/// <summary>
	/// The profile a new game starts from: the player as firstInit makes him, the castle at level 1
	/// and, at level 1, one of each building that the definitions allow at castle level 1.
	/// </summary>
	static string StartingProfile(Static stat)
	{
		// firstInit sizes the story progress from Static's story; the scene's Static wakes later.
		Static running = Static.instance;
		Static.instance = stat;
		PItem.RemoveAll();
		new PPlayer();
		PPlayer.firstInit();
		Static.instance = running;

		new PCastle(1) { id = (int)ID.Castle };
		new PLab { id = (int)ID.Lab, level = 1 };
		new PBarrack { id = (int)ID.HumanCamp, level = 1 };
		new PBuilding { id = (int)ID.Headquarters, level = 1 };
		new PMine { id = (int)ID.Mine_Gold, level = 1, type = ResourceType.Gold };
		new PMine { id = (int)ID.Mine_Wood, level = 1, type = ResourceType.Wood };
		new PStore { id = (int)ID.Store_Gold, level = 1, type = ResourceType.Gold };
		new PStore { id = (int)ID.Store_Wood, level = 1, type = ResourceType.Wood };

		string profile = Serializer.SerializePlayer();
		PItem.RemoveAll();
		return profile;
	}

	static T NewChild<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}
}

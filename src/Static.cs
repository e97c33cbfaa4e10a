/*
 * Keeps one persistent game root. Awake destroys any later copy, keeps the first one across scene
 * loads, sets up layers and pathfinding, and spawns the GUI and pool prefabs as children.
 * LoadScene stores a SceneParam, waits for the cloud close animation, then loads the scene.
 * OnLevelWasLoaded hands the param to the new scene manager, opens the clouds and picks the music.
 * InitNav sizes the first A* grid graph to the scene's height-mask colliders or to a given size,
 * then scans it.
 */
using System;
using Object = UnityEngine.Object;
using UnityEngine;
using Pathfinding;

public class Static : MonoBehaviour {
	public static Static instance;
	
	public GameCamera MainCamera;
	public Player Player;
	public GlobalMapManager story;
	public Serializer serializer;
	public AstarPath Pathfinding;
	
	public UnitManager uManager;
	public SceneManager sManager;
	public SceneScenario sScenario;
	public SceneParam onLoadParam;
	
	[SerializeField] GameObject guiPrefab;
	[SerializeField] GameObject poolsPrefab;
	GameObject guiInstance;
	GameObject poolsInstance;
	public static Bounds sceneBounds;
	
	public string enemy = "Phil";
	
	void Awake () {
		// Any later copy removes itself, so instance always stays the first one.
		if(instance != null) {
			DestroyImmediate (gameObject);
			return;
		}
		instance = this;
		// Its children, GUI and Pools, survive level loads along with it.
		DontDestroyOnLoad (this);
		
		Application.targetFrameRate = 60;

		LayersManager.Init();
		
		Pathfinding.enabled = true;
		
		SpawnGUI ();
		SpawnPool ();
	}
	void InitGameDB () {
	}
	void InitPlayerDB () {
	}
	void Start () {
		// Gives the first scene the same camera focus and setup that later loads get.
		OnLevelWasLoaded();
	}
	void SpawnGUI () {
		// Returns when no prefab is set or an instance already exists, so at most one is spawned.
		if(!guiPrefab || guiInstance) return;
		guiInstance = (GameObject) Instantiate(guiPrefab, new Vector3(0, 100, 0), Quaternion.identity);
		guiInstance.transform.parent = transform;
		guiInstance.name = "GUI";
	}
	void SpawnPool () {
		if(!poolsPrefab || poolsInstance) return;
		poolsInstance = (GameObject) Instantiate (poolsPrefab);
		poolsInstance.transform.parent = transform;
		poolsInstance.name = "Pools";
	}
	
	public void LoadScene (SceneParam param) {
		onLoadParam = param;
		// AfterCloseAnim unhooks itself, so each LoadScene leads to exactly one level load once
		// the close animation ends.
		CloudsTransition.OnAnimEnd += AfterCloseAnim;
		CloudsTransition.AnimClose (param.firstTransitionZoomIn);
		
		DataLoader.SaveProfile();
	}
	void AfterCloseAnim () {
		CloudsTransition.OnAnimEnd -= AfterCloseAnim;
		sScenario = null;
		// An empty scene name goes back to the last Explore scene recorded in OnLevelWasLoaded.
		if(string.IsNullOrEmpty(onLoadParam.sceneName)) Application.LoadLevel(Player.lastExploreScene); 
		else Application.LoadLevel(onLoadParam.sceneName);
	}
	void OnLevelWasLoaded () {
		MainCamera.Focus(Vector3.zero);
		if(Application.loadedLevelName.Contains("Explore")) Player.lastExploreScene = Application.loadedLevelName;
		
		// Without a stored param, as in the first scene, the transition and music are left alone.
		if(sManager != null && onLoadParam != null) {
			sManager.SetParam(onLoadParam);
			CloudsTransition.AnimOpen(onLoadParam.secondTransitionZoomIn);
			SoundManager.CheckMusic(sManager is BattleSManager);
		}
	}
	
	public void InitNav (int width=-1, int depth=-1) {
		GridGraph nav = Pathfinding.astarData.graphs[0] as GridGraph;

		sceneBounds = new Bounds();
		Collider [] allCollider = FindObjectsOfType(typeof(Collider)) as Collider[];
		
		// Only colliders on the graph's height mask count toward the scene bounds, which start at
		// the first of them rather than at the origin.
		bool first = true;
		foreach(Collider c in allCollider) if(LayersManager.IsInLayerMask (c.gameObject, nav.collision.heightMask)) {
			if(first) sceneBounds = c.bounds;
			else sceneBounds.Encapsulate(c.bounds);
			first = false;
		}
		
		// With both sizes given, the bounds are re-extended to half of each around their own
		// center and the graph is centred at the origin. Otherwise the graph is centred on the
		// bounds.
		if(depth >= 0 && width >= 0) {
			sceneBounds.extents = new Vector3(width * 0.5f, 1, depth * 0.5f);
			nav.center = Vector3.zero;
		} else nav.center = sceneBounds.center;			
		
		if(width >= 0) nav.Width = width;
		else nav.Width = (int) (sceneBounds.size.x / nav.nodeSize) + 32;
		
		if(depth >= 0) nav.Depth = depth;
		else nav.Depth = (int) (sceneBounds.size.z / nav.nodeSize) + 32;
		GameCamera.RefreshCameraConstraints (sceneBounds.center, nav.Width * 0.25f, nav.Depth * 0.25f);
		
		// The graph size is updated before Scan so the scan uses the new width and depth.
		nav.UpdateSizeFromWidthDepth();
		Pathfinding.Scan ();
		Pathfinding.FlushGraphUpdates();
	}
	
	public static string GetUniqueID() {
		// Reads Settings.Secure "android_id" through JNI. Each using block disposes its Java
		// reference.
		using(AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using(AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
		using(AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver"))
		using(AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure")) {
			string android_idString = secure.CallStatic<string>("getString", contentResolver, "android_id");
			return android_idString;
		}
	}
}

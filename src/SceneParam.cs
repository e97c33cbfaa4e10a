using UnityEngine;

/// <summary>
/// What Static.LoadScene hands to the next scene: its name (empty means the last explore scene) and
/// how the clouds move when they close before the load and open after it.
/// </summary>
public class SceneParam {
	public string sceneName;
	public bool firstTransitionZoomIn;
	public bool secondTransitionZoomIn;
}

using UnityEngine;

/// <summary>
/// Base of every scene's manager. It registers itself with Static when the scene is built, so
/// Static can hand it the load parameters once the level has loaded.
/// </summary>
public class SceneManager : MonoBehaviour {
	public SceneParam param;

	protected virtual void Awake () {
		Static.instance.sManager = this;
	}

	public virtual void SetParam (SceneParam param) {
		this.param = param;
	}
}

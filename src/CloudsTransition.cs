using UnityEngine;
using System.Collections;

/// <summary>
/// The clouds that cover the screen while a scene changes. AnimClose draws them together and raises
/// OnAnimEnd once the screen is covered; AnimOpen draws them apart again. The clouds are made on
/// first use and survive scene loads.
/// </summary>
public class CloudsTransition : MonoBehaviour {
	public static event System.Action OnAnimEnd;

	static CloudsTransition instance;

	public float duration = 0.75f;
	// 0: open, the scene is seen; 1: closed, the screen is covered.
	public float cover;
	// Zooming in, the clouds come from (or go past) the camera; zooming out, from the distance.
	public bool zoomIn;

	static CloudsTransition clouds {
		get {
			if(instance == null) {
				GameObject go = new GameObject("Clouds");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<CloudsTransition>();
			}
			return instance;
		}
	}

	public static void AnimClose (bool zoomIn) {
		clouds.Play(1, zoomIn);
	}

	public static void AnimOpen (bool zoomIn) {
		clouds.Play(0, zoomIn);
	}

	void Play (float target, bool zoomIn) {
		this.zoomIn = zoomIn;
		StopAllCoroutines();
		StartCoroutine(Animate(target));
	}

	IEnumerator Animate (float target) {
		Apply();
		while(cover != target) {
			yield return null;
			float step = Time.deltaTime / duration;
			cover = target > cover ? Mathf.Min(target, cover + step) : Mathf.Max(target, cover - step);
			Apply();
		}
		if(target == 1 && OnAnimEnd != null) OnAnimEnd();
	}

	void Apply () {
		// Open clouds are scaled out of sight: past the camera (big) when zooming in, far away
		// (small) when zooming out.
		transform.localScale = Vector3.one * Mathf.Lerp(zoomIn ? 3f : 0.3f, 1f, cover);
	}

	void OnDestroy () {
		// A close that has not ended never will; whoever waited for it is dropped.
		if(instance == this) OnAnimEnd = null;
	}
}

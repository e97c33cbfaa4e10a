using UnityEngine;

/// <summary>
/// The main camera's rig: it looks at a point of the ground from a fixed offset, kept inside the
/// area the current scene allows (set from the navigation grid).
/// </summary>
public class GameCamera : MonoBehaviour {
	static GameCamera instance;

	static Vector3 constraintCenter;
	static float constraintX = -1, constraintZ = -1;

	public Vector3 offset = new Vector3(0, 20, -20);
	// Zoom is the distance factor of the offset: minZoom is the closest view, maxZoom the farthest.
	public float minZoom = 0.5f, maxZoom = 1.5f;
	public float zoom = 1f;

	Vector3 focusPoint;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// 1 at the closest zoom, 0 at the farthest; floating GUI elements shrink with it.
	/// </summary>
	public static float scaleFactor {
		get {
			if(instance == null) return 1;
			return Mathf.Clamp01((instance.maxZoom - instance.zoom) / (instance.maxZoom - instance.minZoom));
		}
	}

	public void Focus (Vector3 point) {
		focusPoint = Constrain(point);
		transform.position = focusPoint + offset * zoom;
	}

	/// <summary>
	/// The camera may look at points within xRange and zRange of center; the current focus is moved
	/// inside at once.
	/// </summary>
	public static void RefreshCameraConstraints (Vector3 center, float xRange, float zRange) {
		constraintCenter = center;
		constraintX = xRange;
		constraintZ = zRange;
		if(instance != null) instance.Focus(instance.focusPoint);
	}

	static Vector3 Constrain (Vector3 point) {
		if(constraintX < 0) return point;
		point.x = Mathf.Clamp(point.x, constraintCenter.x - constraintX, constraintCenter.x + constraintX);
		point.z = Mathf.Clamp(point.z, constraintCenter.z - constraintZ, constraintCenter.z + constraintZ);
		return point;
	}

	public static bool ScreenContainsPoint (Vector3 point) {
		Vector3 view = Camera.main.WorldToViewportPoint(point);
		return view.z > 0 && view.x >= 0 && view.x <= 1 && view.y >= 0 && view.y <= 1;
	}
}

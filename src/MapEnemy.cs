using UnityEngine;

/// <summary>
/// A group of enemies on an explore map. A tap raises tapped (with -1, as it is no altar); the
/// border clouds around it wait until it is looted.
/// </summary>
public class MapEnemy : MonoBehaviour {
	public bool isLooted;
	
	public event System.Action<int> tapped;
	
	void OnTap (Vector3 point) {
		if(tapped != null) tapped(-1);
	}
}

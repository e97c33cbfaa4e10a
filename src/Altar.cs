using UnityEngine;

/// <summary>
/// An altar of an explore map. A tap lights an unlit altar; tapped is raised with its ID just
/// before its state turns on.
/// </summary>
public class Altar : MonoBehaviour {
	public int ID;
	public AltarState state = AltarState.off;
	
	public event System.Action<int> tapped;
	
	void OnTap (Vector3 point) {
		if(state != AltarState.off) return;
		if(tapped != null) tapped(ID);
		state = AltarState.on;
	}
}

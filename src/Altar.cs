using UnityEngine;

/// <summary>
/// An altar of an explore map. A tap raises tapped with its ID; the border clouds around it wait
/// until its state is on.
/// </summary>
public class Altar : MonoBehaviour {
	public int ID;
	public AltarState state;
	
	public event System.Action<int> tapped;
	
	void OnTap (Vector3 point) {
		if(tapped != null) tapped(ID);
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A barrack of the city. The units it holds stand beside it, one figure per unit of its stacks.
/// </summary>
public class Barrack : CityBuilding {
	// Figures stand in rows of this many in front of the barrack (towards -x).
	const int rowLength = 4;
	
	Dictionary<int, List<GameObject>> standing = new Dictionary<int, List<GameObject>>();
	
	public new PBarrack pData {
		get { return base.pData as PBarrack; }
		set { base.pData = value; }
	}
	
	/// <summary>
	/// Place of the barrack among Production.barracks, -1 when it is not there.
	/// </summary>
	public int index {
		get { return Production.barracks.IndexOf(pData); }
	}
	
	void Start () {
		Production.onUnitPop += UnitPopped;
	}
	
	void OnDestroy () {
		Production.onUnitPop -= UnitPopped;
	}
	
	void UnitPopped (PBarrack barrack, CityMeleeData ut) {
		if(barrack == pData) Repopulate();
	}
	
	/// <summary>
	/// Matches the figures standing by the barrack to its stacks: figures of dismissed units go,
	/// figures for new units are made from the unit's prefab for the player's grade of it.
	/// </summary>
	public void Repopulate () {
		foreach(KeyValuePair<int, List<GameObject>> kind in standing) {
			PUnitStack stack = pData.units.Find(delegate (PUnitStack u) { return u.id == kind.Key; });
			int keep = stack != null ? stack.amount : 0;
			while(kind.Value.Count > keep) {
				Destroy(kind.Value[kind.Value.Count - 1]);
				kind.Value.RemoveAt(kind.Value.Count - 1);
			}
		}
		
		int slot = 0;
		foreach(PUnitStack stack in pData.units) {
			List<GameObject> figures;
			if(!standing.TryGetValue(stack.id, out figures)) {
				figures = new List<GameObject>();
				standing[stack.id] = figures;
			}
			while(figures.Count < stack.amount) {
				GameObject[] visual = stack.data.visual;
				GameObject figure = (GameObject) Instantiate(visual[Mathf.Min(PPlayer.getLevel(stack.id), visual.Length) - 1]);
				figure.transform.parent = transform;
				figures.Add(figure);
			}
			foreach(GameObject figure in figures) {
				figure.transform.localPosition = new Vector3(-1 - slot / rowLength, 0, slot % rowLength - (rowLength - 1) * 0.5f);
				slot++;
			}
		}
	}
}

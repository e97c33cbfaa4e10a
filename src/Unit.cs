using UnityEngine;

/// <summary>
/// A game object made from a definition (dataID). A unique unit is tied to its profile entry
/// (pData), which points back to it through PUniqueUnit.unit and is written by saveProfile.
/// </summary>
public class Unit : MonoBehaviour {
	public int dataID;
	public int instanceID;
	public Data data;
	
	[SerializeField] int unitLevel = 1;
	PUniqueUnit profile;
	
	public PUniqueUnit pData {
		get { return profile; }
		set {
			profile = value;
			if(value != null) value.unit = this;
		}
	}
	
	/// <summary>
	/// Starts at 1. Once tied to a profile entry the level is the entry's, so upgrades made on the
	/// profile show on the unit.
	/// </summary>
	public int level {
		get { return profile != null ? profile.level : unitLevel; }
		set {
			unitLevel = value;
			if(profile != null) profile.level = value;
		}
	}
	
	/// <summary>
	/// Finds the definition by dataID; data stays null for an unknown id.
	/// </summary>
	public virtual void Deserialize () {
		data = Data.GetByID(dataID);
	}
	
	public virtual void saveProfile () {
		profile.pos = transform.position;
		profile.sceneName = Application.loadedLevelName;
		profile.level = level;
		profile.instanceID = instanceID;
	}
}

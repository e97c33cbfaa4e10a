/*
 * Inspector-edited records built on Data. UnitData and its subclasses hold combat values and
 * prefabs; CityUnitData and its subclasses wrap a UnitData, take visuals and max level from it,
 * and add prices, build times and level requirements. CityBuildingData reads its copyRequire list
 * by castle level to say how many copies are allowed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ArtData : Data {
    public int rarity;
    public Sprite[] icon;
    public int[] value;
}
    
public class BuildingData : UnitData {
    public int islandSize;
    public int size;
}

[Serializable] public class HeroData : CityUnitData {
    public int[] expReq;
    public int[] numArtSlots;
}


[Serializable] public class MeleeData : UnitData {
    public Sprite mainImage;
    public UnitRole role;
    public int hireRoom;
    public int[] damage;
    public float moveSpeed;
    public float attackSpeed;
    public float attackRange;
}

public class RangerData : MeleeData {
    public GameObject bulletPrefab;
}

public class SummonData : MonoBehaviour {
	void Start () {	
	}
	
	void Update () {	
		
	}
}

public class TowerData : BuildingData {
    public int[] damage;
    public float attackSpeed;
    public GameObject bulletPrefab;
    public float attackRange;
}

public class UnitData : Data, IUnitData {
    public UnitGroup group;
    public GameObject[] prefab;
    public int[] maxHP;
    public GameObject[] visual {get{ return this.prefab; }}

    int IUnitData.getID() {
        return getID();
    }
}

public class WallData : BuildingData {
    public List<Sprite> sprites;
    public int ratio;
}

public class BarrackData : CityBuildingData {
    public int[] capacity;
}

public class CityBuildingData : CityUnitData {
    
    public Category category;
    public string localizationKey;
    
    public List<int> copyRequire;
	
    public Sprite interactIcon;
    public string interactIconTag;

    public int amountAvailable
	{
		get
		{
		    // Clamps castle level to the last index: three entries at castle level 5 read entry 2,
		    // and an empty list gives -1 and so 0.
		    int c = Mathf.Min(PPlayer.castleLevel, copyRequire.Count-1);
		    return (c >= 0 && copyRequire != null)?copyRequire[c]:0;
		}
	}
	
	public int firstAvailableAt
	{
	    get
	    {
			// Index of the first nonzero allowance, or -1 when all are zero.
			return copyRequire.FindIndex(a=>a!=0);
	    }
	}
	
	/// <summary>
	/// Returns the first index whose allowance exceeds currentCount, so [0,1,1,2] with one copy
	/// gives 3; it returns 0 when none does or the list is empty.
	/// </summary>
	public int moreAvailableAt(int currentCount)
	{
		if(copyRequire!=null&&copyRequire.Count>0)
		{
			for(int i=0;i<copyRequire.Count;i++)
				if (copyRequire[i] > currentCount) return i;
		}
		return 0;
	}

	/// <summary>
	/// Hides the base field, giving null when the wrapped record is not a BuildingData.
	/// </summary>
	public BuildingData data { get { return base.data as BuildingData; } }
}

public class CityMeleeData : CityUnitData {
    public int[] hirePrice;
    public float hireTime;
    public Vector2 appear;
}

public class CityUnitData : Data, IUnitData {
    public EnumDictionary[] price;
    public int[] buildingTime;
    public int[] levelReq;
    public Sprite activIcon;
    public Sprite noactivIcon;
    
    public UnitData data;
    public GameObject[] visual { get { return data.prefab; } }
    
    public override int getMaxLevel() {
        return data.getMaxLevel();
    }

    int IUnitData.getID() {
        return getID();
    }
}

public class MageTowerData : CityBuildingData {
    public List<int> numSlots;
}

[Serializable] public class MineData : StorageData {
    public int[] resourceRate;
}


[Serializable] public class StorageData : CityBuildingData {
    public int[] capacity;
    public ResourceType resorceType;
}

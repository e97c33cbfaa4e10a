/*
 * Static records for generated content: decor, defenders, loot, islands and prefabs, all Data
 * subclasses sharing the ID registry.
 */
using UnityEngine;

public class GenDecorData : GenUnitData {
    public string groupName;
    public Vector2 unlock;
    public GameObject[] prefab;
    public int size;
    public int side;
    public EnumDictionary tags;
}

public class GenDefenderData : GenUnitData {
    public Vector2 storyLevel;
    public UnitData data;
}

public class GenLootData : GenUnitData {
    public ResourceType drop;
    public Vector2 storyLevel;
    public BuildingData building;
}

/// <summary>
/// Adds nothing to Data; it lets GetAll&lt;GenUnitData&gt; fetch its subclasses together.
/// </summary>
public class GenUnitData : Data {}

public class IslandData : GenUnitData {
    public enum TileType { Default, Ice }
    public TileType type;
    public GameObject prefab;
    public int size;
}

public class PrefabData : Data {
    public GameObject prefab;
}

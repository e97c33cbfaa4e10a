/*
 * Static spell records: SpellData exposes its prefabs as visual and its ID through IUnitData,
 * SpellRangedData adds bullet arrays, a team and a random factor, and CitySpellData links a city
 * entry to a SpellData.
 */
using UnityEngine;

public class CitySpellData : CityUnitData {
	
	public SpellData spell;
	public Vector2 appear;
}

public class EffectData : MonoBehaviour {
    public float value;
    public EffectType type;

    private bool stayOnGround;
    private bool stayOnUnit;
    private bool enemy;
    private int mask;
}

public class SpellData : Data, IUnitData {
    public GameObject[] prefab;
    public int manaReq;
    public int delta;
    
    public GameObject[] visual { get{ return this.prefab; }}

    int IUnitData.getID() {
        return getID();
    }
}

public class SpellRangedData : SpellData {
    public float[] bulletRange;
	public float[] bulletDelay;
	public int[] bulletCount;
	public int[] bulletValue;

    public UnitTeam team;
    public MagicBullet bullet;

    public float randomFactor;
}

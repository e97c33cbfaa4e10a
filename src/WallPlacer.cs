/*
 * Picks a wall's sprite from WallData by the unit's level and a variation. In explore scenes it
 * first replaces any non-ExploreBuilding unit with an ExploreBuilding of the same wall ID.
 */
using UnityEngine;

public class WallPlacer : MonoBehaviour {
	public int level=0;

	public void setLooks (WallData data, int grade, int variation = 0) {
		Unit us = GetComponent<Unit>();
		
		if(us != null) {
			if(us.data == null) {
				us.Deserialize();
				if(us.data == null) return;
			}
			// level is stored zero-based from the unit's level; the added ExploreBuilding gets the
			// 1 back.
			level = us.level-1;
		}

		if(Static.instance.sManager is ExploreSManager) {
			if(!(us is ExploreBuilding)) {
				// ID.Wall is used unless the old unit's data is a WallData.
				ID id = ID.Wall;
				if(us != null) {
					if(us.data == null) us.Deserialize();
					if(us.data != null && us.data.GetType() == typeof(WallData)) id = (ID)us.data.getID();
					
					DestroyImmediate(us);
				}
				
				ExploreBuilding expus = gameObject.AddComponent<ExploreBuilding>();
				expus.initAs(id);
				expus.level = level+1;
				us = expus;
			}
		}
		
		SpriteRenderer sp = transform.GetChild(0).renderer as SpriteRenderer;
		if(us != null) {
			if(us.data != null && us.data.GetType() == typeof(WallData)) data = us.data as WallData;
		}
		
		if(sp != null) {
			// Sprites come four per level: level 2 with variation 3 reads index 11.
			sp.sprite = data.sprites[level*4 + variation];
		}
	}
}

/*
 * Lays out an island of ground tiles. doGrid snaps every child tagged "gr" onto the integer grid
 * and picks each wall's sprite variation from its neighbours. doCloud rebuilds the BorderClouds
 * child along the island's four edges: it takes each side's outline from BasicGenerator.sideMapper
 * or from the caller, then orders the sides by the deepest dent each has. Next it trims each span
 * against perpendicular sides handled earlier. Finally it walks the outline, placing corner pieces
 * and 2- or 3-wide cloud strips. Start removes the component once play begins, so these methods
 * have to run before that.
 */
using UnityEngine;
using System.Collections.Generic;

public class IslandGrid : MonoBehaviour {
	public BorderClouds clouds;
	public int wallsLevel=-1;
	
	void Start () {
		Destroy (this);
	}
	
	public void doGrid () {
		// Under a parent whose name has "Animated", a tile named like "GroundMap" at child index 7
		// becomes "07Map". Names without "Map" stay as they are.
		bool animated = transform.parent != null && transform.parent.name.IndexOf("Animated") >= 0;
		
		// Every wall gets this first WallData, though setLooks may swap in the unit's own wall
		// data.
		WallData tmp = Item.GetAll<WallData>()[0];
		
		Dictionary<Vector2, WallPlacer> walls = new Dictionary<Vector2, WallPlacer>();
		
		for(int i=0; i<gameObject.transform.childCount; i++) {
			Transform t = gameObject.transform.GetChild(i);
			if(t.tag != "gr") continue;
			
			if(animated) {
				string numStr = string.Empty;
				if(i < 10) numStr = "0";
				int inGroundIndex = t.name.IndexOf("Map");
				if(inGroundIndex >= 0) t.name = numStr + i.ToString() + t.name.Substring(inGroundIndex);
			}
			
			Vector3 oldMove = t.localPosition;
			// A raised tile slides by 0.6365 times its height along x and z before rounding: (3.2,
			// 1, 4) becomes (3, 0, 3).
			float minus = oldMove.y*0.6365f;
			if(oldMove.y != 0) Debug.LogError("Non-ground tile in "+oldMove.ToString() +". Trying to fix.");
			
			t.localPosition = new Vector3(Mathf.RoundToInt(oldMove.x-minus), 0, Mathf.RoundToInt(oldMove.z-minus));
			WallPlacer wpl = t.GetComponentInChildren<WallPlacer>();
			if(wpl != null) {
				Vector2 wpos = new Vector2(t.localPosition.x, t.localPosition.z);
				// When two walls share one cell, the first wall is kept and only an error is
				// logged.
				if(walls.ContainsKey(wpos))
					Debug.LogError("Double walls at "+wpos.ToString());
				else walls[wpos] = wpl;
			}
		}
		
		if(walls.Count > 0) {
			// Neighbours one step toward -z and -x choose the variation: both give 3, -z alone 2,
			// -x alone 1, none 0. Grade is always 0.
			Vector2 D = new Vector2(0, -1);
			Vector2 R = new Vector2(-1, 0);
			foreach(KeyValuePair<Vector2, WallPlacer> p in walls) {
				bool d = walls.ContainsKey(p.Key + D);
				bool r = walls.ContainsKey(p.Key + R);
				if(d && r) p.Value.setLooks(tmp, 0, 3);
				else if(d) p.Value.setLooks(tmp, 0, 2);
				else if(r) p.Value.setLooks(tmp, 0, 1);
				else p.Value.setLooks(tmp, 0, 0);
			}
		}
	}
	
	
	public void doCloud (Dictionary<AttachSide, Dictionary<int, int>> sideIn=null, RangeLimits rIn=null) {
		BorderClouds myClouds = GetComponentInChildren<BorderClouds>();
		if(myClouds == null) {
			//Some prefabs still have the this child attached. It prevents it from instantiating, if it already exists.
			myClouds = (BorderClouds)Object.Instantiate(clouds);
			myClouds.name = myClouds.name.Replace("(Clone)", string.Empty);
			myClouds.transform.parent = transform;
			myClouds.transform.localPosition = Vector3.zero;
		} else {
			// DestroyImmediate removes each child at once, which this childCount loop depends on.
			// It also clears old pieces before trySpawnCorner checks for overlaps.
			while(myClouds.transform.childCount > 0)
				DestroyImmediate(myClouds.transform.GetChild(0).gameObject);
		}
		
		List<GameObject> children = new List<GameObject>();
		for(int i=0; i<transform.childCount; i++)
			children.Add(transform.GetChild(i).gameObject);
		
		Dictionary<AttachSide, Dictionary<int, int>> sides;
		RangeLimits r;
		
		
		if(sideIn == null) {
			sides = new Dictionary<AttachSide, Dictionary<int, int>>();
			sides[AttachSide.xNeg] = BasicGenerator.sideMapper(children, AttachSide.xNeg, Vector2.zero);
			sides[AttachSide.zNeg] = BasicGenerator.sideMapper(children, AttachSide.zNeg, Vector2.zero);
			sides[AttachSide.xPos] = BasicGenerator.sideMapper(children, AttachSide.xPos, Vector2.zero);
			sides[AttachSide.zPos] = BasicGenerator.sideMapper(children, AttachSide.zPos, Vector2.zero);
			
			r = new RangeLimits();
			int [] tmp = new List<int>(sides[AttachSide.xNeg].Keys).ToArray();
			int [] tmp2 = new List<int>(sides[AttachSide.zNeg].Keys).ToArray();
			// Each range has an exclusive top: xNeg keys from -3 to 5 give r.z = (-3, 6). The zNeg
			// keys give r.x the same way.
			r.z = new Vector2(Mathf.Min(tmp), Mathf.Max(tmp)+1);
			r.x = new Vector2(Mathf.Min(tmp2), Mathf.Max(tmp2)+1);
		} else {
			sides = sideIn;
			myClouds.transform.localPosition = Vector3.zero;
			r = rIn;
		}
		
		Dictionary<AttachSide, int> ranges = new Dictionary<AttachSide, int>();
		// Walks every enum value from xNeg to zPos, and each value needs a map in sides. For each
		// side, ranges ends up holding the deepest dent in its outline.
		for(AttachSide i=AttachSide.xNeg; i <= AttachSide.zPos; i++) { 
			Dictionary<int, int> d = sides[i];
			ranges[i] = 0;
			Vector2 p = r.sRange(i);
			bool started = false;
			bool opening = true;
			// The map needs an entry for every coordinate in the side's range, because d[x] and
			// d[x-1] are read throughout.
			int lastOpen = d[(int)p.x];
			int max = d[(int)p.x];
			int min = int.MaxValue;
			int x;
			for(x=(int)p.x+1; x<(int)p.y; x++) {
				// Each time the outline stops rising, every turn after the first scores min(max,
				// lastOpen) minus the lowest value since the last turn. The outline 2,4,1,3,0
				// scores min(4,4)-1 = 3 at x=4.
				if((d[x] > d[x-1]) != opening) {
					if(opening) {
						if(started) {
							//Actually, if it's started, then we have either a tower or a curve. 
							//Either way, our major dimension max bottom is min of two opens.
							ranges[i] = Mathf.Max(ranges[i], Mathf.Min(max, lastOpen) - min);
						}
						started = true;
						lastOpen = max;
						min = d[x];
					}
					
					opening = !opening;
				}
				
				if(d[x] > max) max = d[x];
				if(d[x] < min) min = d[x];
			}
		}
		
		List<AttachSide> ordering = new List<AttachSide>();
		// This is a selection sort by score, highest first. A tie goes to whichever side the
		// dictionary lists first, because only a strictly greater score replaces the pick.
		while(ranges.Count > 0) {
			int most = int.MinValue;
			AttachSide msd = AttachSide.xPos;
			foreach(KeyValuePair<AttachSide, int> s in ranges) {
				if(s.Value <= most) continue;
				most = s.Value;
				msd = s.Key;
			}
			ordering.Add(msd);
			ranges.Remove(msd);
		}
		
		for(int z=0; z < ordering.Count; z++) {
			Vector2 mes = r.sRange(ordering[z]);
			
			for(int uz=0; uz<z; uz++) {
				// Only earlier sides in the other pair clip this span. The pairs are enum values
				// below 2, and 2 and up.
				if((int)ordering[uz] < 2 == (int)ordering[z] < 2) continue;
				
				// The int.MinValue and int.MaxValue entries were written when that earlier side
				// was walked, and hold its depth at the start and end of its span. An even side
				// reads the start entry and an odd side the end entry. An odd earlier side lowers
				// mes.y; an even one raises mes.x to its negated depth.
				if((int)ordering[z] % 2 == 0) {
					if((int)ordering[uz] % 2 == 1)
						mes.y = Mathf.Min(mes.y, sides[ordering[uz]][int.MinValue]);
					else mes.x = Mathf.Max(mes.x, -sides[ordering[uz]][int.MinValue]);
				} else {
					if((int)ordering[uz] % 2 == 1)
						mes.y = Mathf.Min(mes.y, sides[ordering[uz]][int.MaxValue]);
					else mes.x = Mathf.Max(mes.x, -sides[ordering[uz]][int.MaxValue]);
				}
			}
			
			//When dealing with angles themselves, I wish to ignore their width completely -- only caring about their presence.
			
			Dictionary<int, int> so = sides[ordering[z]];
			// These end depths go under the sentinel keys so perpendicular sides handled later can
			// clip against this side.
			so[int.MinValue] = so[(int)mes.x];
			so[int.MaxValue] = so[(int)mes.y-1];
			GameObject iCloud;
			Vector3 sizePos;
			
			//Let's start
			int lenEq = 0;
			int lastVal = so[(int)mes.x];
			
			trySpawnCorner (new Vector3(lastVal, (int)mes.x, 0), ordering[z], true, myClouds);
			// lenEq counts how many steps in a row kept the same depth. A change of depth, or the
			// end of the span, flushes that run as flat strips and then fills the step.
			for(int bound = (int)mes.x + 1; bound <= (int)mes.y; bound++) {
				if(bound == (int)mes.y || lastVal != so[bound]) {
					int tmpl = lenEq;
					if(bound == (int)mes.y)
						trySpawnCorner (new Vector3(lastVal, bound, 0), ordering[z], false, myClouds);
					
					//Spawn flats
					if(tmpl > 1) {
						// At the span's end a closing corner was just placed, so one cell fewer is
						// filled.
						if(bound == (int)mes.y) tmpl--;
						while(tmpl > 0) {
							int setSize;
							// Widths come out as 2 or 3: a run over 4 takes a random 2 or 3,
							// exactly 3 takes 3, anything else takes 2. A run of 7 might split as
							// 3, 2, 2. A run of 4 splits as 2, 2.
							if(tmpl > 4) setSize = Random.Range(2,4);
							else if(tmpl == 3) setSize = 3; else setSize = 2;
							
							iCloud = getCloud(setSize, ordering[z]);
							sizePos = new Vector3(lastVal, bound+tmpl-lenEq, setSize);
							tmpl -= setSize;
							
							iCloud.transform.parent = myClouds.transform;
							iCloud.transform.position = BasicGenerator.coordsFromSpawn(sizePos, ordering[z], true);
						}
					}
					
					if(bound == (int)mes.y) break;
					
					lenEq = 0;
					// When depth drops, a closing corner goes at the old depth. The gap of lastVal
					// - so[bound] - 1 cells is filled with strips facing the perpendicular
					// positive side, offset 1. Going from 6 to 2 gives one 3-wide strip at depth
					// 5.
					if(lastVal > so[bound]) {
						trySpawnCorner (new Vector3(lastVal, bound, 0), ordering[z], false, myClouds);
						tmpl = lastVal - so[bound] - 1;
						
						AttachSide second = AttachSide.xPos;
						if(ordering[z] == AttachSide.xPos || ordering[z] == AttachSide.xNeg)
							second = AttachSide.zPos;
						
						if(tmpl > 0) {
							while(tmpl > 0) {
								int setSize;
								if(tmpl > 4) setSize = Random.Range(2,4);
								else if(tmpl == 3) setSize = 3; else setSize = 2;
								
								iCloud = getCloud(setSize, second);
								tmpl -= setSize;
								
								sizePos = new Vector3(lastVal - tmpl - 1, bound, setSize);
								iCloud.transform.parent = myClouds.transform;
								iCloud.transform.position = BasicGenerator.coordsFromSpawn(sizePos, ordering[z], true, 1);
							}
						}
					} else if (lastVal < so[bound]) {
						trySpawnCorner (new Vector3(so[bound], bound, 0), ordering[z], true, myClouds);
						tmpl = so[bound] - lastVal - 1;
						
						AttachSide second = AttachSide.xNeg;
						if(ordering[z] == AttachSide.xPos || ordering[z] == AttachSide.xNeg)
							second = AttachSide.zNeg;
						
						if(tmpl > 0) {
							while(tmpl > 0) {
								int setSize;
								if(tmpl > 4) setSize = Random.Range(2,4);
								else if(tmpl == 3) setSize = 3; else setSize = 2;
								
								iCloud = getCloud(setSize, second);
								tmpl -= setSize;
								
								sizePos = new Vector3(lastVal + tmpl, bound, setSize);
								iCloud.transform.parent = myClouds.transform;
								iCloud.transform.position = BasicGenerator.coordsFromSpawn(sizePos, ordering[z], true, -1);
							}
						}
					}
					
					lastVal = so[bound];				
				} else lenEq++;
			}
		}

		if(sideIn != null) {
			myClouds.transform.position = Vector3.zero;
			myClouds.transform.localPosition = -1 * myClouds.transform.localPosition;
		}
	}
	
	/// <summary>
	/// Size 2 takes a random 2-wide prefab and any other size a 3-wide one. zPos and xPos use the
	/// pos arrays and the other sides the neg arrays. x sides get mirrored and stretched by (-1,
	/// 1.33, 1).
	/// </summary>
	protected GameObject getCloud (int size, AttachSide side) {
		GameObject resultFrom;
		if(size == 2) {
			if(side == AttachSide.zPos || side == AttachSide.xPos)
				resultFrom = clouds.pos2[Random.Range(0, clouds.pos2.Length)];
			else resultFrom = clouds.neg2[Random.Range(0, clouds.neg2.Length)];
		} else {
			if(side == AttachSide.zPos || side == AttachSide.xPos)
				resultFrom = clouds.pos3[Random.Range(0, clouds.pos3.Length)];
			else resultFrom = clouds.neg3[Random.Range(0, clouds.neg3.Length)];
		}
		
		GameObject res = (GameObject) Object.Instantiate(resultFrom);
		if(side == AttachSide.xPos || side == AttachSide.xNeg)
			res.transform.localScale = new Vector3(-1f, 1.33f, 1f);
		
		return res;
	}
	
	/// <summary>
	/// Places one corner piece per call at the converted spawn point. The open flag picks which of
	/// a side's two corner prefabs is used.
	/// </summary>
	protected void trySpawnCorner (Vector3 spawnPoint, AttachSide side, bool open, BorderClouds myClouds) {
		
		Vector3 cornerPos = BasicGenerator.coordsFromSpawn(spawnPoint, side);
		
		//We don't want to spawn a corner where a border already exists.
		foreach(Transform child in myClouds.transform)
			if(child.position == cornerPos) return;
		
		GameObject shouldAttach;
		if(side == AttachSide.xNeg) {
			if(open) shouldAttach = clouds.top;
			else shouldAttach = clouds.right;
		} else if(side == AttachSide.xPos) {
			if(open) shouldAttach = clouds.left;
			else shouldAttach = clouds.bottom;
		} else if(side == AttachSide.zNeg) {
			if(open) shouldAttach = clouds.top;
			else shouldAttach = clouds.left;
		} else {
			if(open) shouldAttach = clouds.right;
			else shouldAttach = clouds.bottom;
		}
		
		GameObject corner = (GameObject)Object.Instantiate(shouldAttach);
		corner.transform.parent = myClouds.transform;
		corner.transform.position = cornerPos;
	}
}

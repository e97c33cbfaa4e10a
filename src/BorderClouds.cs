/*
 * Removes a cloud border once its area is cleared: init collects every Altar and MapEnemy under
 * the parent, hooks check to their tapped events and runs check once. check passes only when all
 * altars are on and all enemies are looted. It then unhooks every event and either destroys the
 * clouds at once or fades them first.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class BorderClouds : MonoBehaviour {

	public GameObject top;
	public GameObject bottom;
	public GameObject left;
	public GameObject right;
	public GameObject[] neg2;
	public GameObject[] neg3;
	public GameObject[] pos2;
	public GameObject[] pos3;
	
	MapEnemy [] enem;
	Altar [] alts;
	
	bool initDone;
	int ignore = -1;
	
	public void init () {
		enem = transform.parent.GetComponentsInChildren<MapEnemy>();
		alts = transform.parent.GetComponentsInChildren<Altar>();
		
		foreach(Altar alt in alts) {
			alt.tapped += check;
		}
		foreach(MapEnemy enemy in enem) {
			enemy.tapped += check;
		}
		check ();
		
		initDone = true;
	}
	public void check (int tappedID) {
		// For this one check, the altar with this ID counts as on whatever its state. The ID then
		// goes back to -1, so later checks read real states.
		ignore = tappedID;
		check();
		ignore = -1;
	}
	public void check () {
		foreach(Altar alt in alts) {
			if(alt.state == AltarState.on || alt.ID == ignore) continue;
			else return;
		}
		foreach(MapEnemy enemy in enem) {
			if(!enemy.isLooted) return; 
		}
		// The clouds go now: no later tap may reach them.
		foreach(Altar alt in alts) alt.tapped -= check;
		foreach(MapEnemy enemy in enem) enemy.tapped -= check;
		
		// initDone is still false for the check made inside init, so an area that is already clear
		// on load loses its clouds with no fade.
		if(initDone) StartCoroutine (hideClouds());
		else { 
			Destroy(gameObject);
			Destroy(this);
		}
	}
	IEnumerator hideClouds () {
		SpriteRenderer [] clouds = GetComponentsInChildren<SpriteRenderer>();
		// The first renderer's alpha drives the fade: 0.05 less every 0.05 s, so a fade from 1
		// takes about 20 steps, roughly a second.
		while(clouds[0].color.a > 0) {
			Color cc = clouds[0].color;
			cc.a -= 0.05f;
			
			foreach(SpriteRenderer s in clouds) s.color = cc;
			yield return new WaitForSeconds (0.05f);
		}
		Destroy(gameObject);
		Destroy(this);
	}
}

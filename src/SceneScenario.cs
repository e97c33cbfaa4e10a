using UnityEngine;
using System.Collections;

/// <summary>
/// A scripted piece of a scene (a tutorial, a story moment): loadScene shows its subscene for its
/// duration, hides it again and then calls subsceneEnd.
/// </summary>
public class SceneScenario : MonoBehaviour {
	public GameObject subscene;
	public float duration = 3f;

	public System.Action subsceneEnd;

	public void loadScene () {
		Static.instance.sScenario = this;
		StartCoroutine(PlaySubscene());
	}

	IEnumerator PlaySubscene () {
		if(subscene) subscene.SetActive(true);
		yield return new WaitForSeconds(duration);
		if(subscene) subscene.SetActive(false);
		if(subsceneEnd != null) subsceneEnd();
	}
}

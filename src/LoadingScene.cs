/*
 * Shows the startup loading screen. It survives the scene change, warms all shaders, and loads
 * initialScene asynchronously while two sliders track the progress. It then fades its panel out
 * and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class LoadingScene : MonoBehaviour 
{
	GameObject gameObject;

	[SerializeField]
	private string initialScene = "NewCity";

	[SerializeField]
	UISlider mainSlider, secondSlider;

	[SerializeField]
	ParticleSystem particles;

	[SerializeField]
	UIPanel panel;

	void Awake() {
		gameObject = base.gameObject;
		GameObject.DontDestroyOnLoad(gameObject);
	}

	IEnumerator Start() {
		secondSlider.value = mainSlider.value = 0;
        
		yield return new WaitForEndOfFrame();
        
		Shader.WarmupAllShaders();
        
		yield return new WaitForSeconds(1f);
        
		var async = Application.LoadLevelAsync(initialScene);
        
		while (!async.isDone) {
			mainSlider.value = async.progress;
			// The second slider runs 0.05 ahead of the first, capped at 1: a progress of 0.97
			// shows as 1.
			secondSlider.value = Mathf.Clamp01(mainSlider.value + 0.05f);
			yield return null;
		}

		secondSlider.value = mainSlider.value = 1;
        
		particles.Stop();

		yield return null;
        
		// The fade subtracts frame time from alpha, so a panel starting at alpha 1 fades out in
		// about one second.
		while (panel.alpha > 0) {
			panel.alpha -= Time.deltaTime;
			yield return null;
		}

		Destroy(gameObject);
	}
}

/*
 * Runs a wave-based defense battle on top of the base battle manager, driven by a WaveGenerator on
 * the same object. StartGame subscribes to attack confirmation and pre-generates a wave, and
 * OnAttackConfirm builds the map and resumes combat. When a battle ends, BattleFinal takes one of
 * three paths: it plays the defense tutorial once, or settles rating and saves on the final wave
 * or a defeat, or restarts for the next wave. Victory, Defeat and an early Retreat load the
 * "NewCity" scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class DefenseSManager : BattleSManager {

	[System.NonSerialized]
	public WaveGenerator generator;

	public SceneScenario tutorial;

	public GameObject teleport;

	protected override void	Start(){
		base.Start(); 

		// BattleFinal, Retreat, TimeOver and OnAttackConfirm all dereference generator, so the
		// WaveGenerator component must sit on this object.
		generator = GetComponent<WaveGenerator>();

	}

	public override void setDefaultConditions(){
		
	}

	public override void BattleFinal(bool victory){

		// Stops the duration timer by name so it cannot trigger TimeOver again while the outcome
		// is handled.
		StopCoroutine("CombatDurationRoutine");

		// Only a victory with space left to cover earns the reward; Retreat zeroes spaceToCover
		// before calling this with true, so a retreat earns nothing.
		if (victory && generator.spaceToCover > 0) {
			generator.getReward();

			// Pushes back the unlock time only when an entry for looseStamp already exists; no
			// entry is created here.
			if(PPlayer.scenariosUnlock.ContainsKey(Player.looseStamp))
				PPlayer.scenariosUnlock[Player.looseStamp] = Production.currentTimestamp + Player.deIslingTime + Player.TDWaitTime; //loose stamp  + 6 hours + 0.5 h
		}

		if (uManager == null)
			uManager = (DefenseUManager) Static.instance.uManager;

		// The tutorial branch runs whenever defTutor is missing or false, win or lose. It grants
		// winRate, marks the tutorial done and defers the base final to winNow, which runs when
		// the tutorial scene ends.
		if (!PPlayer.tutorialComplete.ContainsKey(TutorialLines.defTutor) || !PPlayer.tutorialComplete[TutorialLines.defTutor]) {
			PauseCombat();
			//rating stuff
			PPlayer.resources [ResourceType.RatingTD] +=  generator.winRate;
			uManager.resourcesLoot [ResourceType.RatingTD] = generator.winRate;

			PPlayer.tutorialComplete[TutorialLines.defTutor] = true;

			tutorial.subsceneEnd = winNow;
			tutorial.loadScene();
		}

		else if (generator.finalWave || !victory) {
		//rating stuff
		if (victory) {
				PPlayer.resources [ResourceType.RatingTD] += generator.winRate;
				uManager.resourcesLoot [ResourceType.RatingTD] = generator.winRate;

				// Key -255 holds the best rating reached: it is written when absent or when the
				// new rating exceeds it.
				if (!PPlayer.episodeProgress.ContainsKey(-255)
					|| PPlayer.resources[ResourceType.RatingTD] > PPlayer.episodeProgress[-255])
					PPlayer.episodeProgress[-255] = PPlayer.resources[ResourceType.RatingTD];

			}else {
				//rating stuff 
				PPlayer.resources [ResourceType.RatingTD] = Mathf.Max(0, PPlayer.resources [ResourceType.RatingTD] - generator.looseRate) ;
					uManager.resourcesLoot [ResourceType.RatingTD] = -generator.looseRate;
				}
			DataLoader.SaveProfile();

			// The upload runs as a coroutine on Static.instance after the local profile save, so
			// it keeps running on that object's lifetime rather than this one's.
			Static.instance.StartCoroutine(DataTransfer.SaveRating(PPlayer.resources [ResourceType.RatingTD]));

			base.BattleFinal(victory);
		} else {
			PauseCombat();
			StartGame();
		}
	}//end battle final

	/// <summary>
	/// Goes straight to the base final, skipping this override's rating logic, which the tutorial
	/// branch has already applied.
	/// </summary>
	protected void winNow(){
		base.BattleFinal(true); 
	}


	protected override void Victory() {
		if (uManager == null)
			uManager = (DefenseUManager) Static.instance.uManager;

		param = new SceneParam();
		param.sceneName = "NewCity";
		
		finalBattle = false;	

		Static.instance.LoadScene(param);
	}
	protected override void Defeat() {
		if (uManager == null)
			uManager = (DefenseUManager) Static.instance.uManager;

		param = new SceneParam();
		param.sceneName = "NewCity";
		finalBattle = false;	

		Static.instance.LoadScene(param);
	}//end defeat

	/// <summary>
	/// Once past the initial wave, a retreat goes through BattleFinal as a reward-free victory;
	/// before that it just leaves for the city.
	/// </summary>
	public override void Retreat() {
		if (!generator.initialWave) {
			generator.spaceToCover =0;
			BattleFinal(true);
		} else {
			SceneParam param = new SceneParam();
			param.sceneName = "NewCity";
			Static.instance.LoadScene(param);
		}
	}

	protected override void TimeOver() {
		// On the final wave, every remaining attacker is hidden and replaced by a teleport effect
		// at its position, then the battle counts as won. Otherwise the next wave is pre-generated
		// and launched at once, without the confirm menu.
		if (generator.finalWave) {
			List<DamageDealer> units = (Static.instance.uManager as BattleUManager).GetEnemies(UnitTeam.Attackers);
			foreach (var unit in units) {
				GameObject teled = Instantiate(teleport) as GameObject;
				teled.transform.position = unit.transform.position;
				teled.SetActive(true);
				unit.gameObject.SetActive(false);
			}
			BattleFinal(true);
		} else {
			(Static.instance.uManager as DefenseUManager).generator.preGenerate();
			OnAttackConfirm();
		}
	}//END TIME OUT



	protected override void StartGame(){
		// Attack confirmation from the GUI feeds OnAttackConfirm, which generates the map and
		// resumes combat.
		GUIManager.instance.onAttackConfirm += OnAttackConfirm;

		(Static.instance.uManager as DefenseUManager).generator.preGenerate();



		GUIManager.instance.ShowCombatMenu(true, false, 0);

	}//end func
	

	protected override void OnAttackConfirm() {
		base.OnAttackConfirm();
		generator.generateMap();

		ResumeCombat();
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Manager of a battle scene. Start sets the default conditions and starts the game; once the attack
/// is confirmed the battle clock runs (CombatDurationRoutine) until TimeOver, and BattleFinal ends the
/// battle with a Victory or a Defeat.
/// </summary>
public class BattleSManager : SceneManager {
	/// <summary>
	/// Set for the last battle of an explore level: winning it completes the level.
	/// </summary>
	public static bool finalBattle;

	[System.NonSerialized]
	public BattleUManager uManager;

	// Seconds an attack may last.
	public float battleTime = 180;

	float timeLeft;

	protected virtual void Start () {
		uManager = Static.instance.uManager as BattleUManager;
		setDefaultConditions();
		StartGame();
	}

	/// <summary>
	/// However the battle scene goes, its combat menu and attack handler go with it.
	/// </summary>
	void OnDestroy () {
		if(GUIManager.instance == null) return;
		GUIManager.instance.onAttackConfirm -= OnAttackConfirm;
		GUIManager.instance.ShowCombatMenu(false, false, 0);
	}

	public virtual void setDefaultConditions () {
	}

	protected virtual void StartGame () {
	}

	/// <summary>
	/// The attack starts with the full battle time; the caller resumes the combat.
	/// </summary>
	protected virtual void OnAttackConfirm () {
		GUIManager.instance.onAttackConfirm -= OnAttackConfirm;
		timeLeft = battleTime;
	}

	public void PauseCombat () {
		StopCoroutine("CombatDurationRoutine");
	}

	public void ResumeCombat () {
		StartCoroutine("CombatDurationRoutine");
	}

	IEnumerator CombatDurationRoutine () {
		while(timeLeft > 0) {
			yield return null;
			timeLeft -= Time.deltaTime;
		}
		TimeOver();
	}

	protected virtual void TimeOver () {
	}

	public virtual void Retreat () {
	}

	/// <summary>
	/// The combat menu goes, then the battle is won or lost.
	/// </summary>
	public virtual void BattleFinal (bool victory) {
		GUIManager.instance.ShowCombatMenu(false, false, 0);
		if(victory) Victory();
		else Defeat();
	}

	protected virtual void Victory () {
	}

	protected virtual void Defeat () {
	}
}

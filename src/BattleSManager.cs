using UnityEngine;
using System.Collections;

/// <summary>
/// Manager of a battle scene. Start sets the default conditions and starts the game; once the attack
/// is confirmed the battle clock runs (CombatDurationRoutine) and the battle ends when one side is
/// wiped out (BattleFinal) or the time is over (TimeOver).
/// </summary>
public class BattleSManager : SceneManager {
	/// <summary>
	/// Set for the last battle of an explore level: winning it completes the level.
	/// </summary>
	public static bool finalBattle;

	[System.NonSerialized]
	public BattleUManager uManager;

	// The side the player plays; the battle is won when the other side has no live unit left.
	public UnitTeam playerTeam = UnitTeam.Attackers;
	// Seconds an attack may last.
	public float battleTime = 180;

	protected float timeLeft;
	protected bool inCombat;

	protected virtual void Start () {
		uManager = Static.instance.uManager as BattleUManager;
		setDefaultConditions();
		StartGame();
	}

	/// <summary>
	/// An ordinary battle: the player attacks and must clear the defenders.
	/// </summary>
	public virtual void setDefaultConditions () {
		playerTeam = UnitTeam.Attackers;
	}

	protected virtual void StartGame () {
		GUIManager.instance.onAttackConfirm += OnAttackConfirm;
		GUIManager.instance.ShowCombatMenu(true, false, 0);
	}

	/// <summary>
	/// The attack starts with the full battle time.
	/// </summary>
	protected virtual void OnAttackConfirm () {
		GUIManager.instance.onAttackConfirm -= OnAttackConfirm;
		timeLeft = battleTime;
		ResumeCombat();
	}

	public void PauseCombat () {
		inCombat = false;
		StopCoroutine("CombatDurationRoutine");
	}

	public void ResumeCombat () {
		inCombat = true;
		StopCoroutine("CombatDurationRoutine");
		StartCoroutine("CombatDurationRoutine");
	}

	IEnumerator CombatDurationRoutine () {
		while(timeLeft > 0) {
			yield return null;
			timeLeft -= Time.deltaTime;
		}
		TimeOver();
	}

	void Update () {
		if(!inCombat) return;
		UnitTeam enemyTeam = playerTeam == UnitTeam.Attackers ? UnitTeam.Defenders : UnitTeam.Attackers;
		if(uManager.GetEnemies(enemyTeam).Count == 0) BattleFinal(true);
		else if(uManager.GetEnemies(playerTeam).Count == 0) BattleFinal(false);
	}

	/// <summary>
	/// Out of time, the attack has failed.
	/// </summary>
	protected virtual void TimeOver () {
		BattleFinal(false);
	}

	public virtual void Retreat () {
		BattleFinal(false);
	}

	public virtual void BattleFinal (bool victory) {
		PauseCombat();
		GUIManager.instance.ShowCombatMenu(false, false, 0);
		if(victory) Victory();
		else Defeat();
	}

	/// <summary>
	/// Back to the explore scene the battle started from (the last one loaded) with the win counted.
	/// </summary>
	protected virtual void Victory () {
		Static.instance.Player.ApplyVictory();
		finalBattle = false;
		param = new SceneParam();
		Static.instance.LoadScene(param);
	}

	protected virtual void Defeat () {
		finalBattle = false;
		param = new SceneParam();
		Static.instance.LoadScene(param);
	}
}

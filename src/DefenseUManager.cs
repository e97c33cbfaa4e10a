using UnityEngine;

/// <summary>
/// Unit manager of the defence battle: its waves come from the WaveGenerator beside it.
/// </summary>
public class DefenseUManager : BattleUManager {
	[System.NonSerialized]
	public WaveGenerator generator;

	protected override void Awake () {
		base.Awake();
		generator = GetComponent<WaveGenerator>();
	}
}

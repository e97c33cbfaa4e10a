using UnityEngine;

/// <summary>
/// The unit info window in the scroll menu: a unit's stats at the player's grade with the next
/// grade's gain, and a return button back to the window that opened it.
/// </summary>
public class GUIInfoWindow : Window
{
	public static GUIInfoWindow instance;

	/// <summary>
	/// Stat icons shared with the hero window: 4 melee attack, 5 defense, 7 ranged attack, 10
	/// experience (11 entries).
	/// </summary>
	public Sprite[] statsIcons;

	/// <summary>
	/// The scroll's return button calls it (it opens the window this one was opened from).
	/// </summary>
	public ScrollMenu.EventHandler returnFunc;

	[SerializeField]
	private UI2DSprite unitIcon;
	[SerializeField]
	private GUIItemList statsList; // StatProgress items
	[SerializeField]
	private GUIItemList descriptionList; // StatAdvanced items

	private CityMeleeData unit;

	private void Awake()
	{
		instance = this;
	}

	private void OnDestroy()
	{
		instance = null;
	}

	public void Show(CityMeleeData cityMeleeData)
	{
		unit = cityMeleeData;
		Show();
		GUIManager.scrollMenu.Show(false, true, returnFunc != null, true, null, null, Hide, returnFunc);
		RefreshLabels();
	}

	public override void RefreshLabels()
	{
		MeleeData m = unit.data as MeleeData;
		int lv = PPlayer.getLevel(unit.ID);
		int mlv = m.maxHP.Length;
		// The next grade's value, or the current one at the last grade.
		int next = Mathf.Min(lv + 1, mlv);

		GUIManager.scrollMenu.titleLabel.localize.key = ((ID)unit.ID).ToString();
		GUIManager.scrollMenu.titleLabel.Localize();
		unitIcon.sprite2D = m.mainImage;

		statsList.RefreshList(2);
		(statsList[0] as StatProgress).Set(statsIcons[5], "gui_unitinfo_defense", m.maxHP[lv - 1], m.maxHP[next - 1], m.maxHP[mlv - 1], "{0} [5EC5EA]+ {1}[-]", true);
		int attackIcon = (m is RangerData) ? 7 : 4;
		(statsList[1] as StatProgress).Set(statsIcons[attackIcon], "gui_unitinfo_attack",
			Mathf.CeilToInt(m.damage[lv - 1] / m.attackSpeed), Mathf.CeilToInt(m.damage[next - 1] / m.attackSpeed),
			Mathf.CeilToInt(m.damage[mlv - 1] / m.attackSpeed), "{0} [5EC5EA]+ {1}[-]", true);

		descriptionList.RefreshList(4);
		(descriptionList[0] as StatAdvanced).Set("gui_unitinfo_movementspeed", m.moveSpeed.ToString());
		(descriptionList[1] as StatAdvanced).Set("gui_unitinfo_attackspeed", m.attackSpeed.ToString());
		(descriptionList[2] as StatAdvanced).Set("gui_unitinfo_attackpower", m.damage[lv - 1].ToString());
		(descriptionList[3] as StatAdvanced).Set("gui_unitinfo_attackradius", m.attackRange.ToString());
	}
}

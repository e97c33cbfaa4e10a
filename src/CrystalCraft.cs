using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The crystal altar: crafting new crystals, their remains and their upgrades. A failed craft
/// charges the altar's energy (up to maxEnergy), which lowers the next fail chance; a success
/// empties it. The energy is kept in PlayerPrefs between starts.
/// </summary>
public static class CrystalCraft
{
	const string energyKey = "CrystalEnergy";
	const int maxEnergy = 4;

	const int craftGold = 1000;
	const int craftGems = 50;
	const int upgradeEssence = 20;
	const int remainsEssence = 10;

	public static int energyLevel
	{
		get { return PlayerPrefs.GetInt(energyKey); }
		private set
		{
			PlayerPrefs.SetInt(energyKey, value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// The pillar threshold: the shop lights the nodes with i % 5 above it, one more per energy.
	/// </summary>
	public static int eLimit
	{
		get { return maxEnergy - energyLevel; }
	}

	/// <summary>
	/// Chance of a normal craft to fail: 50% with no energy, 10% less per energy level.
	/// </summary>
	public static float failChance
	{
		get { return (5 - energyLevel) / 10f; }
	}

	/// <summary>
	/// Normal: gold, and a shard too once the altar is fully charged. Premium: gems.
	/// </summary>
	public static EnumDictionary getPrice(bool premium)
	{
		EnumDictionary price = new EnumDictionary();
		if (premium)
		{
			price[ResourceType.Gem] = craftGems;
			return price;
		}
		price[ResourceType.Gold] = craftGold;
		if (energyLevel >= maxEnergy)
			price[ResourceType.Shard] = 1;
		return price;
	}

	/// <summary>
	/// Pays the price and crafts into the shop's new-crystal slot (PPlayer.tbag), which must be
	/// empty: the shop shows its first place only. Premium crafts never fail.
	/// </summary>
	public static void tryCraft(bool premium)
	{
		if (PPlayer.tbag.crystalCount > 0)
		{
			TextGUI.instance.ShowMessage("gui_warning_artslotfull");
			return;
		}
		Production.PayPrice(getPrice(premium), delegate () { Craft(premium); });
	}

	static void Craft(bool premium)
	{
		if (!premium && Random.value < failChance)
		{
			energyLevel = Mathf.Min(energyLevel + 1, maxEnergy);
		}
		else
		{
			List<ArtData> arts = Item.GetAll<ArtData>();
			PArt art = new PArt();
			art.id = arts[Random.Range(0, arts.Count)].ID;
			PPlayer.tbag.packCrystal(art, 0);
			energyLevel = 0;
		}
		GUIArtshopWindow.instance.RefreshLabels();
	}

	/// <summary>
	/// What destroying the crystal gives back: essence for its rarity and half the essence its
	/// upgrades took.
	/// </summary>
	public static EnumDictionary getRemains(PArt art)
	{
		ArtData ad = Data.GetByID(art.id) as ArtData;
		int essence = remainsEssence * (ad.rarity + 1);
		for (int level = 0; level < art.level; level++)
			essence += UpgradeEssence(ad, level) / 2;
		EnumDictionary remains = new EnumDictionary();
		remains[ResourceType.Essence] = essence;
		return remains;
	}

	/// <summary>
	/// Essence for the next level, or null at the last level.
	/// </summary>
	public static EnumDictionary getUpgradePrice(PArt art)
	{
		ArtData ad = Data.GetByID(art.id) as ArtData;
		if (art.level >= ad.value.Length - 1)
			return null;
		EnumDictionary price = new EnumDictionary();
		price[ResourceType.Essence] = UpgradeEssence(ad, art.level);
		return price;
	}

	static int UpgradeEssence(ArtData ad, int level)
	{
		return upgradeEssence * (level + 1) * (ad.rarity + 1);
	}

	public static void tryGrade(PArt art, System.Action refresh)
	{
		EnumDictionary price = getUpgradePrice(art);
		if (price == null)
			return;
		Production.PayPrice(price, delegate ()
		{
			art.level++;
			if (refresh != null)
				refresh();
		});
	}

	public static int currentValue(ArtData ad, PArt art)
	{
		return ad.value[art.level];
	}

	/// <summary>
	/// The value at the next level; at the last level it stays the current one.
	/// </summary>
	public static int upgradedValue(ArtData ad, PArt art)
	{
		return ad.value[Mathf.Min(art.level + 1, ad.value.Length - 1)];
	}
}

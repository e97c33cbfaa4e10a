using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The "data" definitions asset as Serializer.LoadDB pushes it: linked, and every per-level table
/// covers the levels the jobs index it with.
/// </summary>
public class DefinitionsTests
{
	[Fact]
	public void DefinitionsCoverEveryLevel()
	{
		Boot.UseFreshDataFolder();
		StandIn.Reset();
		Item.RemoveAll();
		Serializer.LoadDB();

		foreach (CityMeleeData unit in Item.GetAll<CityMeleeData>())
		{
			MeleeData melee = unit.data as MeleeData;
			Assert.True(melee.hireRoom > 0);
			Assert.Equal(melee.maxLevel, unit.maxLevel);
			Assert.Equal(unit.maxLevel, unit.hirePrice.Length);
			Assert.Equal(unit.maxLevel, unit.levelReq.Length);
			Assert.Equal(melee.maxLevel, melee.damage.Length);
			Assert.Equal(melee.maxLevel, melee.maxHP.Length);
		}
		// The island enemies that UnitRoll gives loot for.
		foreach (ID enemy in new[] { ID.GoblinMelee, ID.GoblinRanged, ID.Orc, ID.Troll, ID.Shaman })
		{
			MeleeData melee = Data.GetByID((int)enemy) as MeleeData;
			Assert.Equal(melee.maxLevel, melee.damage.Length);
			Assert.Equal(melee.maxLevel, melee.maxHP.Length);
		}
		foreach (HeroData hero in Item.GetAll<HeroData>())
		{
			MeleeData melee = hero.data as MeleeData;
			Assert.Equal(melee.maxLevel, hero.expReq.Length);
			Assert.Equal(melee.maxLevel, hero.numArtSlots.Length);
			Assert.Equal(melee.maxLevel, melee.maxHP.Length);
		}
		foreach (ArtData crystal in Item.GetAll<ArtData>())
			Assert.Equal(crystal.value.Length, crystal.icon.Length);
		foreach (CitySpellData spell in Item.GetAll<CitySpellData>())
		{
			Assert.NotNull(spell.spell);
			Assert.Equal(spell.maxLevel, spell.levelReq.Length);
		}

		// copyRequire has an entry per castle level from 0; capacities and rates one per level.
		int castleLevels = (Data.GetByID((int)ID.Castle) as CityBuildingData).price.Length;
		foreach (CityBuildingData building in Item.GetAll<CityBuildingData>())
		{
			int levels = building.price.Length;
			Assert.Equal(levels, building.buildingTime.Length);
			Assert.Equal(castleLevels + 1, building.copyRequire.Count);
			if (building is BarrackData) Assert.Equal(levels, (building as BarrackData).capacity.Length);
			if (building is StorageData) Assert.Equal(levels, (building as StorageData).capacity.Length);
			if (building is MineData) Assert.Equal(levels, (building as MineData).resourceRate.Length);
		}
		// PMageTower keeps three spell slots.
		Assert.Equal(3, Item.GetAll<MageTowerData>()[0].numSlots.Count);
		Assert.Equal(0, Item.GetAll<WallData>()[0].sprites.Count % 4);
	}
}

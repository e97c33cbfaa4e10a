using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The "data" definitions asset as Serializer.LoadDB pushes it: what the jobs look up is there,
/// linked, and has an entry for every level.
/// </summary>
public class DefinitionsTests
{
	static void Load()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
		StandIn.Reset();
		Item.RemoveAll();
		Serializer.LoadDB();
	}

	[Fact]
	public void UnitsHeroesAndCrystalsAreLinkedAndHaveEveryLevel()
	{
		Load();

		List<CityMeleeData> units = Item.GetAll<CityMeleeData>();
		Assert.Equal(4, units.Count);
		foreach (ID id in new ID[] { ID.Swordman_Hire, ID.Crossbow_Hire, ID.Ironclad_Hire, ID.Mage_Hire })
		{
			CityMeleeData unit = Data.GetByID((int)id) as CityMeleeData;
			MeleeData melee = unit.data as MeleeData;
			Assert.True(melee.hireRoom > 0);
			Assert.Equal(unit.maxLevel, unit.getMaxLevel());
			Assert.Equal(unit.maxLevel, unit.hirePrice.Length);
			Assert.Equal(unit.maxLevel, unit.levelReq.Length);
			Assert.Equal(melee.maxLevel, melee.damage.Length);
			Assert.Equal(melee.maxLevel, melee.maxHP.Length);
		}
		Assert.IsType<RangerData>((Data.GetByID((int)ID.Crossbow_Hire) as CityMeleeData).data);

		foreach (ID id in new ID[] { ID.Champion, ID.Enchantress })
		{
			HeroData hero = Data.GetByID((int)id) as HeroData;
			MeleeData melee = hero.data as MeleeData;
			Assert.Equal(melee.maxLevel, hero.expReq.Length);
			Assert.Equal(melee.maxLevel, hero.numArtSlots.Length);
			Assert.Equal(melee.maxLevel, melee.maxHP.Length);
		}

		for (int id = (int)ID.Crystal_Health; id <= (int)ID.Crystal_Blood; id++)
		{
			ArtData crystal = Data.GetByID(id) as ArtData;
			Assert.Equal(crystal.value.Length, crystal.icon.Length);
		}
	}

	[Fact]
	public void BuildingsSpellsAndWallFollowTheCastleAndTheirLevels()
	{
		Load();

		CityBuildingData castle = Data.GetByID((int)ID.Castle) as CityBuildingData;
		Assert.Equal(4000, castle.price[1][ResourceType.Gold]);
		foreach (CityBuildingData building in Item.GetAll<CityBuildingData>())
		{
			Assert.Equal(building.maxLevel, building.getMaxLevel());
			Assert.Equal(building.maxLevel, building.price.Length);
			Assert.Equal(building.maxLevel, building.buildingTime.Length);
			Assert.Equal(castle.maxLevel + 1, building.copyRequire.Count);
		}
		Assert.NotNull(Data.GetByID(BuildingId.ARTSHOP) as CityBuildingData);
		Assert.NotNull(Data.GetByID(127) as CityBuildingData);
		Assert.Single(Item.GetAll<BarrackData>());

		List<ResourceType> mined = new List<ResourceType>();
		foreach (MineData mine in Item.GetAll<MineData>())
			mined.Add(mine.resorceType);
		Assert.Equal(new ResourceType[] { ResourceType.Gold, ResourceType.Wood, ResourceType.Stone, ResourceType.Iron }, mined);
		Assert.Equal(8, Item.GetAll<StorageData>().Count);

		// PMageTower keeps three spell slots.
		Assert.Equal(3, Item.GetAll<MageTowerData>()[0].numSlots.Count);
		foreach (CitySpellData spell in Item.GetAll<CitySpellData>())
		{
			Assert.NotNull(spell.spell);
			Assert.Equal(spell.maxLevel, spell.levelReq.Length);
		}

		WallData wall = Item.GetAll<WallData>()[0];
		Assert.Equal(4 * wall.maxLevel, wall.sprites.Count);
	}
}

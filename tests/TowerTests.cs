using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Towers built, fighting, upgraded and destroyed, as the player does it on story bastion 5.</summary>
public class TowerTests : GameTest
{
	static SUIRoot Root { get { return LevelManager.Instance.suiRootRef; } }

	/// <summary>A click on the cell, then the tower button pressed twice (the second press builds); the bar slides away.</summary>
	static TDTower Build(string cell, DataStorage.TowerType type)
	{
		Host.Click(GameObject.Find(cell));
		Host.RunFrames(15);
		PressTwice(type);
		Host.RunFrames(10);
		return DataStorage.Instance.SelectedTower;
	}

	/// <summary>The tower button pressed twice: the first press shows the costs, the second builds.</summary>
	static void PressTwice(DataStorage.TowerType type)
	{
		GameObject button = GameObject.Find("tower_" + type);
		Assert.True(Host.Click(button));
		Host.Frame();
		Assert.True(Host.Click(button));
	}

	static int[] Stock()
	{
		return new[] { DataStorage.Instance.Gold, DataStorage.Instance.Rock, DataStorage.Instance.Wood };
	}

	[Fact]
	public void ChosenTowerIsPaidAndBuiltOnTheClickedCellShortStockOrCancelBuildsNothing()
	{
		StartStory(5);
		Host.RunFrames(10);
		TDCell cell = GameObject.Find("cell_91").GetComponent<TDCell>();
		Host.Click(cell.gameObject);
		Host.RunFrames(15);
		Assert.Same(cell, DataStorage.Instance.SelectedCell);
		Assert.Equal(LevelManager.Instance.towers.OrderBy(t => t), Root.towersRef.towers.Where(t => t.Active).Select(t => t.towerType).OrderBy(t => t));

		// The first press shows the costs, the second builds and pays them.
		SUITowerNeedsInfo needs = Root.needsInfoRef;
		GameObject arrow = GameObject.Find("tower_Arrow");
		Host.Click(arrow);
		Host.RunFrames(10);
		Assert.True(needs.Active);
		Assert.Equal(new[] { "80", "200", "400" }, new[] { needs.gold.Text, needs.rock.Text, needs.wood.Text });
		Assert.Equal(new[] { 225, 525, 1050 }, Stock());
		Host.Click(arrow);
		Host.Frame();
		Assert.Equal(new[] { 145, 325, 650 }, Stock());
		TDTower tower = DataStorage.Instance.SelectedTower;
		Assert.Equal(cell.transform.position, tower.transform.position);
		Assert.False(cell.IsEmpty);
		Host.RunSeconds(3.5f);
		Assert.True(tower.buildTimeBar.ShowBar);
		Assert.InRange(tower.buildTimeBar.ScaleBar, 0.4f, 0.6f);
		Assert.False(tower.Enable);
		Host.RunSeconds(3.7f);
		Assert.True(tower.Enable);
		Assert.False(tower.buildTimeBar.ShowBar);

		// A siege tower costs more than is left: the costs flash red and the warning sound plays.
		Host.Click(GameObject.Find("cell_81"));
		Host.RunFrames(15);
		GameObject sige = GameObject.Find("tower_Sige");
		Host.Click(sige);
		Host.Frame();
		Host.Click(sige);
		Assert.Equal(new[] { Color.red, Color.red, Color.red }, new[] { needs.gold.TextColor, needs.rock.TextColor, needs.wood.TextColor });
		Assert.Equal("no_enoght_resources", sige.GetComponent<AudioSource>().clip.name);
		Assert.Equal(new[] { 145, 325, 650 }, Stock());

		// Cancel: a tower chosen, then a click on the terrain clears the cell and closes the bar.
		Host.Click(GameObject.Find("tower_Air"));
		Host.Frame();
		Host.Click(GameObject.Find("terrain"));
		Host.RunFrames(15);
		Assert.Null(DataStorage.Instance.SelectedCell);
		Assert.False(Root.towersRef.Active);
		Assert.False(needs.Active);
		Assert.True(GameObject.Find("cell_81").GetComponent<TDCell>().IsEmpty);
		Assert.Single(GameObject.FindGameObjectsWithTag("Tower"));
		Assert.Equal(new[] { 145, 325, 650 }, Stock());
		AssertNoErrors();
	}

	[Fact]
	public void TowerPressedTwiceWithNoCellSelectedBuildsNothingAndTakesNothing()
	{
		StartStory(5);
		Host.RunFrames(10);
		// The cell clicked, then the terrain while the bar still slides in: the bar stays, with no cell.
		Host.Click(GameObject.Find("cell_91"));
		Host.Frame();
		Host.Click(GameObject.Find("terrain"));
		Host.RunFrames(15);
		Assert.Null(DataStorage.Instance.SelectedCell);
		PressTwice(DataStorage.TowerType.Arrow);
		Host.RunFrames(10);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Tower"));
		Assert.Equal(new[] { 225, 525, 1050 }, Stock());
		AssertNoErrors();
	}

	[Fact]
	public void ACellSelectedWhileTheBarSlidesAwayOpensItAgain()
	{
		StartStory(5);
		Host.RunFrames(10);
		Host.Click(GameObject.Find("cell_91"));
		Host.RunFrames(15);
		Host.Click(GameObject.Find("terrain"));
		Host.Frame();
		Host.Click(GameObject.Find("cell_81"));
		Host.RunFrames(15);
		Assert.True(Root.towersRef.Active);
		PressTwice(DataStorage.TowerType.Arrow);
		Assert.Equal(GameObject.Find("cell_81").transform.position, DataStorage.Instance.SelectedTower.transform.position);
		AssertNoErrors();
	}

	[Theory]
	[InlineData(DataStorage.TowerType.Air, "Rocket", "Air")]
	[InlineData(DataStorage.TowerType.Arrow, "Arrow", "Air,Ground")]
	[InlineData(DataStorage.TowerType.Fire, "FireBall", "Air,Ground")]
	[InlineData(DataStorage.TowerType.Water, "Splash", "Ground")]
	[InlineData(DataStorage.TowerType.Sige, "Bomb", "Ground")]
	[InlineData(DataStorage.TowerType.Ice, null, "")]
	public void TowerFiresItsPooledAmmoOnlyAtCreepsOfItsAttackTypeInRange(DataStorage.TowerType type, string ammo, string attacked)
	{
		StartStory(5);
		Host.RunFrames(10);
		Build("cell_91", type);
		Dictionary<TDCreep, int> ids = new Dictionary<TDCreep, int>();
		Dictionary<TDCreep, float> lives = new Dictionary<TDCreep, float>();
		HashSet<string> hit = new HashSet<string>();
		int kills = 0;
		bool slowed = false;
		// Wave 1 brings flying dragoons, wave 2 walking enigmas (Random seeded by GameTest).
		for (float t = 0; t < 60; t += 0.1f)
		{
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("Creep"))
			{
				TDCreep c = go.GetComponent<TDCreep>();
				if (!ids.ContainsKey(c) || ids[c] != c.ID) { ids[c] = c.ID; lives[c] = c.life; }
			}
			int dead = TDCreep.deadCreepCount;
			int wood = DataStorage.Instance.Wood;
			Host.Frame(0.1f);
			foreach (TDCreep c in ids.Keys.ToList())
			{
				if (ids[c] != c.ID) continue;
				if (c.life < lives[c]) hit.Add(c.creep.attack.ToString());
				if (c.life == 0 && lives[c] > 0)
				{
					kills++;
					Assert.True(TDCreep.deadCreepCount > dead && DataStorage.Instance.Wood > wood);
				}
				lives[c] = c.life;
				slowed |= c.isAlive && c.creep.speed < 1;
			}
		}
		Assert.Equal(attacked, string.Join(",", hit.OrderBy(a => a)));
		Assert.Equal(type == DataStorage.TowerType.Ice, slowed);
		Assert.Equal(ammo != null, kills > 0);
		Transform pool = LevelManager.Instance.poolAmmoRef.transform.FindChild(type.ToString());
		if (ammo != null) Assert.NotNull(pool.GetChild(0).GetComponent(ammo));
		AssertNoErrors();
	}

	[Fact]
	public void ASplashWhoseTargetDiesInFlightGoesBackToThePool()
	{
		StartStory(5);
		Host.RunFrames(10);
		Build("cell_91", DataStorage.TowerType.Water);
		RunUntil(() => GameObject.Find("splash(Clone)") != null, 60, 0.05f);
		Splash splash = GameObject.Find("splash(Clone)").GetComponent<Splash>();
		splash.target.Hit((int)splash.target.life + 1);
		Host.Frame();
		Assert.Same(LevelManager.Instance.poolAmmoRef.transform.FindChild("Water"), splash.transform.parent);
		AssertNoErrors();
	}

	[Fact]
	public void BombDamagesEveryCreepInItsRange()
	{
		StartStory(5);
		Host.RunFrames(10);
		Build("cell_91", DataStorage.TowerType.Sige);
		Transform pool = LevelManager.Instance.poolAmmoRef.transform.FindChild("Sige");
		int most = 0;
		for (float t = 0; t < 60; t += 0.05f)
		{
			TDCreep[] creeps = GameObject.FindGameObjectsWithTag("Creep").Select(go => go.GetComponent<TDCreep>()).ToArray();
			float[] lives = creeps.Select(c => c.life).ToArray();
			int bombs = pool.childCount;
			Host.Frame(0.05f);
			if (pool.childCount <= bombs) continue;
			// A bomb went off this frame: every creep around it has lost life.
			Bomb bomb = pool.GetChild(pool.childCount - 1).GetComponent<Bomb>();
			Collider[] near = Physics.OverlapSphere(bomb.transform.position + new Vector3(0.5f, 0, 0.5f), bomb.range - 0.2f, 1 << 10);
			foreach (Collider c in near) Assert.True(c.GetComponent<TDCreep>().life < lives[System.Array.IndexOf(creeps, c.GetComponent<TDCreep>())]);
			most = System.Math.Max(most, near.Length);
		}
		Assert.True(most > 1);
		AssertNoErrors();
	}

	[Fact]
	public void SelectedTowerShowsItsSkillsUpgradesForItsCostAndIsDestroyedFreeingItsCell()
	{
		StartStory(5);
		Host.RunFrames(10);
		TDTower tower = Build("cell_91", DataStorage.TowerType.Arrow);
		Host.RunSeconds(7.5f);
		Host.Click(tower.gameObject);
		Host.RunFrames(15);
		SUITowerInfo info = Root.towerInfoRef;
		Assert.True(info.Active);
		// Clicked again, the selected tower hides its range; a third click shows it again.
		Assert.True(tower.Select);
		Host.Click(tower.gameObject);
		Assert.False(tower.Select);
		Host.Click(tower.gameObject);
		Host.RunFrames(15);
		Assert.True(tower.Select);
		Assert.Equal(new[] { "225", "1", "8" }, new[] { info.txtRay.Text, info.txtRate.Text, info.txtDamage.Text });
		Assert.Equal(new[] { "-128", "-320", "-640" }, new[] { info.txtUpgradeGold.Text, info.txtUpgradeRock.Text, info.txtUpgradeWood.Text });

		int[] stock = Stock();
		Host.Click(info.btnUpgrade.gameObject);
		Assert.Equal(new[] { stock[0] - 128, stock[1] - 320, stock[2] - 640 }, Stock());
		Assert.False(tower.Enable);
		Host.RunSeconds(7.5f);
		Assert.True(tower.Enable);
		Assert.Equal(1, tower.UpgradeLevel);
		Assert.Equal(new[] { 248, 9 }, new[] { tower.tower.skill.range.current, tower.tower.skill.damage.current });
		Assert.Equal(new[] { "248", "1", "9" }, new[] { info.txtRay.Text, info.txtRate.Text, info.txtDamage.Text });

		// The refund is the upgraded cost less 60 %.
		stock = Stock();
		Host.Click(info.btnDestroy.gameObject);
		Assert.Equal(new[] { stock[0] + 51, stock[1] + 128, stock[2] + 256 }, Stock());
		Host.RunSeconds(7.5f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Tower"));
		Assert.True(GameObject.Find("cell_91").GetComponent<TDCell>().IsEmpty);
		Assert.False(info.Active);
		AssertNoErrors();
	}

	[Fact]
	public void TheInfoPanelHidesWithItsButtonsOffWhenItsTowerIsUnselectedOrANewOneIsBuilt()
	{
		StartStory(5);
		Host.RunFrames(10);
		TDTower tower = Build("cell_91", DataStorage.TowerType.Arrow);
		Host.RunSeconds(7.5f);
		SUITowerInfo info = Root.towerInfoRef;
		// The terrain clicked clears the selection: sell, pressed as the panel slides away, refunds nothing.
		Host.Click(tower.gameObject);
		Host.RunFrames(15);
		Host.Click(GameObject.Find("terrain"));
		Host.Frame();
		int[] stock = Stock();
		Host.Click(info.btnDestroy.gameObject);
		Assert.Equal(stock, Stock());
		Host.RunFrames(15);
		Assert.False(info.Active);
		// A tower built while the panel shows the first one: the panel hides.
		Host.Click(tower.gameObject);
		Host.RunFrames(15);
		Assert.True(info.Active);
		Build("cell_81", DataStorage.TowerType.Arrow);
		Host.RunFrames(15);
		Assert.False(info.Active);
		AssertNoErrors();
	}

	[Fact]
	public void TownBuildingsYieldOverTheirDelayAndTheWorkshopUpgradesThemForResources()
	{
		StartStory(5);
		Host.RunFrames(10);
		SUIResources resources = Root.resourcesRef;
		Assert.Equal("225  /  825", resources.goldRef.Text);
		// Two arrow towers hold the town while the buildings work.
		Build("cell_91", DataStorage.TowerType.Arrow);
		Build("cell_03", DataStorage.TowerType.Arrow);
		Assert.Equal("65  /  825", resources.goldRef.Text);

		// Town hall, stone mine and lumber mill each add ten times the base amount after 90 s (100 - 2 * bastion).
		int[] before = Stock();
		RunUntil(() => { int[] now = Stock(); bool added = now[0] - before[0] >= 200; if (!added) before = now; return added; }, 95, 1f / 30);
		Assert.InRange(Time.timeSinceLevelLoad, 90f, 92f);
		int[] stock = Stock();
		Assert.Equal(new[] { 200, 500, 1000 }, new[] { stock[0] - before[0], stock[1] - before[1], stock[2] - before[2] });
		Assert.Equal(stock[0] + "  /  825", resources.goldRef.Text);

		// The workshop offers the town hall's upgrade (yield 200 + 20, times 1 of each resource).
		TDBuilding hall = LevelManager.Instance.townBaseRef.TownHall;
		Host.Click(GameObject.Find("WorkShop"));
		Host.RunFrames(15);
		SUIWorkshopUpgrade upgrade = Root.workshopRef.upgradeRef;
		Assert.True(Root.workshopRef.Active);
		Assert.Equal(new[] { "220", "220", "220" }, new[] { upgrade.txtGold.Text, upgrade.txtRock.Text, upgrade.txtWood.Text });
		// The stone mine's costs 550 of each: the gold is short, so nothing at all is taken.
		Host.Click(Root.workshopRef.btnRock.gameObject);
		Host.Click(upgrade.btnUpgrade.gameObject);
		Assert.Equal(stock, Stock());
		Assert.Equal(new[] { Color.red, Color.white, Color.white }, new[] { upgrade.txtGold.TextColor, upgrade.txtRock.TextColor, upgrade.txtWood.TextColor });
		Host.Click(Root.workshopRef.btnGold.gameObject);
		Host.Click(upgrade.btnUpgrade.gameObject);
		Assert.Equal(new[] { stock[0] - 220, stock[1] - 220, stock[2] - 220 }, Stock());
		Assert.True(hall.IsUpgrading);
		Assert.Equal(1, hall.UpgradeLevel);
		Assert.Equal(220, hall.building.amountOfResource);
		// Ten seconds, counted again once the amount gathered before the upgrade has been added.
		Host.RunSeconds(12);
		Assert.False(hall.IsUpgrading);
		Assert.True(hall.Enable);
		AssertNoErrors();
	}
}

using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using TKSrpgskills.Utils;
using UnityEngine.InputSystem;
using Xunit;
using static CharacterAfflictions.STATUSTYPE;

namespace TKSrpgskills.Tests;

/// <summary>The plug-in loaded once per run, as the mod loader does, with its config in a temp folder.</summary>
public class LoadedPlugin
{
	public readonly GameHost Host = new();
	public readonly string ConfigFile;
	public readonly List<string> FirstRows;

	public LoadedPlugin()
	{
		// Set before loading, since the plug-in's base constructor reads this folder to place its
		// config file; a new temp folder keeps earlier runs' saved values out.
		Paths.ConfigPath = Directory.CreateTempSubdirectory().FullName;
		ConfigFile = Path.Combine(Paths.ConfigPath, Plugin.Id + ".cfg");
		GameHost.LoadPlugins(typeof(Plugin).Assembly);
		// One frame so the plug-in builds and fills its HUD before the first rows are taken.
		Host.Frame();
		FirstRows = Host.HudRows();
	}
}

public class PluginTests(LoadedPlugin plugin) : IClassFixture<LoadedPlugin>
{
	private readonly GameHost host = plugin.Host;
	private readonly Keyboard keyboard = Keyboard.current;

	/// <summary>
	/// The seven entries the F keys raise, in the order of their HUD rows on pages 1 and 2.
	/// </summary>
	private static ConfigEntry<int>[] Skills => [SConfig.damageResist, SConfig.hungerDrain, SConfig.staminaUsage,
		SConfig.poisonResist, SConfig.fireResist, SConfig.coldResist, SConfig.sporeResist];

	private List<string> ToPage1()
	{
		var rows = host.Play();
		// At most five presses, one per page, so a page cycle that never reaches page 1 ends
		// instead of hanging the test.
		for (var presses = 0; presses < 5 && rows.FirstOrDefault() != "Page: 1(f1)"; presses++)
			rows = host.Play(keyboard.f1Key);
		return rows;
	}

	private List<string> Reset(int xp = 0)
	{
		// Each changed value also rewrites the config file.
		SConfig.currentXP.Value = xp;
		foreach (var skill in Skills)
			skill.Value = 0;
		host.local.inAirport = false;
		return ToPage1();
	}

	[Fact]
	public void LoadWritesTheConfigAndBuildsTheHud()
	{
		var lines = File.ReadAllLines(plugin.ConfigFile);
		Assert.Equal("[Title]", lines[0]);
		// The eleven keys follow the section header in the order they are bound.
		Assert.Equal(["currentXP", "currentLevel", "skillpoints", "xpReward", "damageResist", "hungerDrain", "staminaUsage",
			"poisonResist", "fireResist", "coldResist", "sporeResist"], lines[1..12].Select(line => line.Split(" = ")[0]));
		Assert.Equal(["Page: 1(f1)", "Level: 0", "XP to next level: 1 Points:0", "Injury Resist: 0(f2)", "Hunger Drain: 0(f3)",
			"Stamina Usage: 0(f4)", "Poison Resist: 0(f5)"], plugin.FirstRows);
	}

	[Fact]
	public void CampfiresGiveXpFromTheFirstHeroTitleOn()
	{
		Reset();
		host.campfire.UpdateSafeZone();
		Assert.Equal(0, SConfig.currentXP.Value);
		// Before any hero title a campfire gives nothing; after one, gains run 1 then 2, and a new
		// title brings the next gain back to 1.
		host.guiManager.SetHeroTitle("hero");
		host.campfire.UpdateSafeZone();
		Assert.Equal(1, SConfig.currentXP.Value);
		host.campfire.UpdateSafeZone();
		Assert.Equal(3, SConfig.currentXP.Value);
		host.guiManager.SetHeroTitle("hero");
		host.campfire.UpdateSafeZone();
		Assert.Equal(4, SConfig.currentXP.Value);
	}

	/// <summary>
	/// The cases put the level thresholds at 1, 3, 6, 10, 15, 21 and 27 XP, gaps of 1 to 6 that
	/// then stay at 6; with nothing spent, points equal the level.
	/// </summary>
	[Theory]
	[InlineData(0, 0, 1)]
	[InlineData(2, 1, 1)]
	[InlineData(3, 2, 3)]
	[InlineData(9, 3, 1)]
	[InlineData(10, 4, 5)]
	[InlineData(20, 5, 1)]
	[InlineData(21, 6, 6)]
	public void TheHudShowsTheLevelOfTheXp(int xp, int level, int toGo)
	{
		var rows = Reset(xp);
		Assert.Equal($"Level: {level}", rows[1]);
		Assert.Equal($"XP to next level: {toGo} Points:{level}", rows[2]);
	}

	[Fact]
	public void F1StepsThroughFivePages()
	{
		Reset();
		Assert.Equal(["Page: 2(f1)", "Level: 0", "XP to next level: 1 Points:0", "Fire Resist: 0(f2)", "Cold Resist: 0(f3)",
			"Spore Resist: 0(f4)"], host.Play(keyboard.f1Key));
		Assert.Equal(["Page: 3(f1)", "Level: 0", "XP to next level: 1 Points:0"], host.Play(keyboard.f1Key));
		Assert.Equal(["Page: 4(f1)", "Level: 0", "XP to next level: 1 Points:0"], host.Play(keyboard.f1Key));
		// Page 5 shows no rows, and the next press wraps to page 1.
		Assert.Empty(host.Play(keyboard.f1Key));
		Assert.Equal(plugin.FirstRows, host.Play(keyboard.f1Key));
	}

	[Fact]
	public void FKeysSpendThePointsOnTheOpenPage()
	{
		// 27 XP is level 7 with 7 points: four go on page 1, three on page 2, and with none left
		// F2 changes nothing.
		Reset(27);
		var points = 7;
		foreach (var key in new[] { keyboard.f2Key, keyboard.f3Key, keyboard.f4Key, keyboard.f5Key })
			Assert.Equal($"XP to next level: 6 Points:{--points}", host.Play(key)[2]);
		Assert.Equal(["Injury Resist: 1(f2)", "Hunger Drain: 1(f3)", "Stamina Usage: 1(f4)", "Poison Resist: 1(f5)"], host.Play()[3..]);
		host.Play(keyboard.f1Key);
		foreach (var key in new[] { keyboard.f2Key, keyboard.f3Key, keyboard.f4Key })
			Assert.Equal($"XP to next level: 6 Points:{--points}", host.Play(key)[2]);
		var rows = host.Play();
		Assert.Equal(["Fire Resist: 1(f2)", "Cold Resist: 1(f3)", "Spore Resist: 1(f4)"], rows[3..]);
		Assert.Equal(rows, host.Play(keyboard.f2Key));
	}

	[Fact]
	public void F9OnPage1InTheAirportGivesThePointsBack()
	{
		Reset(27);
		foreach (var skill in Skills)
			skill.Value = 1;
		// F9 does nothing outside the airport or on page 2; only page 1 in the airport offers the
		// reset and returns all 7 points.
		Assert.Equal(["Level: 7", "XP to next level: 6 Points:0"], host.Play(keyboard.f9Key)[1..3]);
		host.local.inAirport = true;
		host.Play(keyboard.f1Key);
		Assert.Equal("Fire Resist: 1(f2)", host.Play(keyboard.f9Key)[3]);
		var rows = ToPage1();
		Assert.Equal("Level: 7(reset: f9)", rows[1]);
		Assert.Equal("Injury Resist: 1(f2)", rows[3]);
		Assert.Equal(["Level: 7(reset: f9)", "XP to next level: 6 Points:7"], host.Play(keyboard.f9Key)[1..3]);
		Assert.All(Skills, skill => Assert.Equal(0, skill.Value));
	}

	[Theory]
	[InlineData(Injury, 10, 0.9f)]
	[InlineData(Injury, 30, 0.725f)]
	[InlineData(Hunger, 10, 0.9f)]
	[InlineData(Hunger, 30, 0.75f)]
	[InlineData(Poison, 5, 0.9f)]
	[InlineData(Poison, 20, 0.7f)]
	[InlineData(Poison, 45, 0.475f)]
	[InlineData(Hot, 5, 0.9f)]
	[InlineData(Hot, 20, 0.7f)]
	[InlineData(Hot, 45, 0.475f)]
	[InlineData(Cold, 5, 0.9f)]
	[InlineData(Cold, 20, 0.7f)]
	[InlineData(Cold, 45, 0.475f)]
	[InlineData(Spores, 5, 0.9f)]
	[InlineData(Spores, 20, 0.7f)]
	[InlineData(Spores, 45, 0.475f)]
	public void ResistancesScaleTheStatusAdded(CharacterAfflictions.STATUSTYPE type, int points, float factor)
	{
		Reset();
		var skill = type switch
		{
			Injury => SConfig.damageResist, Hunger => SConfig.hungerDrain, Poison => SConfig.poisonResist,
			Hot => SConfig.fireResist, Cold => SConfig.coldResist, _ => SConfig.sporeResist,
		};
		skill.Value = points;
		var afflictions = host.local.GetComponent<CharacterAfflictions>();
		// Read before adding, since the shared character keeps statuses from earlier cases.
		var before = afflictions.currentStatuses[(int)type];
		afflictions.AddStatus(type, 100f);
		Assert.Equal(100f * factor, afflictions.currentStatuses[(int)type] - before, 3);
	}

	[Theory]
	[InlineData(5, 0.95f)]
	[InlineData(20, 0.85f)]
	[InlineData(30, 0.8f)]
	[InlineData(31, 0.7975f)]
	[InlineData(40, 0.775f)]
	public void StaminaUsageIsScaledForTheLocalCharacterOnly(int points, float factor)
	{
		// No Reset here; the remote character shows other characters are left unscaled. Past 30
		// points each point cuts 0.25 percent more.
		SConfig.staminaUsage.Value = points;
		var local = host.local.stamina;
		var remote = host.remote.stamina;
		host.local.UseStamina(100f);
		host.remote.UseStamina(100f);
		Assert.Equal(100f * factor, local - host.local.stamina, 3);
		Assert.Equal(100f, remote - host.remote.stamina, 3);
	}

	[Fact]
	public void ARestartCarriesOnFromTheConfigFile()
	{
		Reset(27);
		// Spends one point on Injury Resist, which the config file saves.
		host.Play(keyboard.f2Key);
		// The patches of the process that ends go with it.
		new Harmony(Plugin.Id).UnpatchAll(Plugin.Id);
		// The new plug-in object starts from the saved file and opens on page 1.
		GameHost.LoadPlugins(typeof(Plugin).Assembly);
		Assert.Equal(["Page: 1(f1)", "Level: 7", "XP to next level: 6 Points:6", "Injury Resist: 1(f2)", "Hunger Drain: 0(f3)",
			"Stamina Usage: 0(f4)", "Poison Resist: 0(f5)"], host.Play());
	}
}

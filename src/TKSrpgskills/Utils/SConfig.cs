/*
 * Holds the mod's persistent state as integer entries in one config section, each defaulting to 0.
 * The static fields stay null until AllConfigs runs. currentLevel and skillPoints are stored but
 * overwritten each frame from XP and spent skills. xpReward is reset to 1 whenever the hero title
 * is set.
 */
using BepInEx.Configuration;

namespace TKSrpgskills.Utils;

public class SConfig
{
		public static ConfigEntry<int> currentXP;
		public static ConfigEntry<int> currentLevel;
		public static ConfigEntry<int> skillPoints;
		public static ConfigEntry<int> xpReward;
		public static ConfigEntry<int> damageResist;
		public static ConfigEntry<int> hungerDrain;
		public static ConfigEntry<int> staminaUsage;
		public static ConfigEntry<int> poisonResist;
		public static ConfigEntry<int> fireResist;
		public static ConfigEntry<int> coldResist;
		public static ConfigEntry<int> sporeResist;

		public static void AllConfigs(ConfigFile cfg) {
		currentXP = cfg.Bind<int>("Title", "currentXP", 0);
		currentLevel = cfg.Bind<int>("Title", "currentLevel", 0);
		// Stored under the key "skillpoints", spelled differently from the field.
		skillPoints = cfg.Bind<int>("Title", "skillpoints", 0);
		xpReward = cfg.Bind<int>("Title", "xpReward", 0);
		damageResist = cfg.Bind<int>("Title", "damageResist", 0);
		hungerDrain = cfg.Bind<int>("Title", "hungerDrain", 0);
		staminaUsage = cfg.Bind<int>("Title", "staminaUsage", 0);
		poisonResist = cfg.Bind<int>("Title", "poisonResist", 0);
		fireResist = cfg.Bind<int>("Title", "fireResist", 0);
		coldResist = cfg.Bind<int>("Title", "coldResist", 0);
		sporeResist = cfg.Bind<int>("Title", "sporeResist", 0);
	}
}

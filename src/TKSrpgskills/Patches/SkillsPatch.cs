/*
 * Harmony patches that turn the stored skill values into gameplay effects. They also let the
 * player spend points from the keyboard. Keys pressed after the GUI's LateUpdate raise the skills
 * on the current menu page, cycle pages or reset skills. Prefixes scale status amounts and stamina
 * cost, and a campfire postfix grants XP. All state lives in SConfig entries and SkillsMenu
 * statics, which SkillsMenu reads back to recount level and points.
 */
using BepInEx;
using HarmonyLib;
using UnityEngine;
using UnityEngine.InputSystem;
using TKSrpgskills.Utils;
using TKSrpgskills.Scripts;

// ReSharper disable InconsistentNaming

namespace TKSrpgskills.Patches;

[HarmonyPatch(typeof(GUIManager))]
internal class GUIManagerPatch
{
		/// <summary>
		/// Runs after every GUIManager.LateUpdate, so each press is seen in one frame.
		/// </summary>
		[HarmonyPatch(typeof(GUIManager), "LateUpdate")]
		[HarmonyPostfix]
		static void UpdateLevels() {
			// Points are not deducted here; SkillsMenu recomputes skillPoints as level minus the
			// sum of all seven skills, so this check only needs one point free.
			if (SkillsMenu.skillsPage == 1 && (SConfig.skillPoints.Value >= 1)) {
			if (Keyboard.current.f2Key.wasPressedThisFrame) {
			SConfig.damageResist.Value += 1;}
			if (Keyboard.current.f3Key.wasPressedThisFrame) {
			SConfig.hungerDrain.Value += 1;}
			if (Keyboard.current.f4Key.wasPressedThisFrame) {
			SConfig.staminaUsage.Value += 1;}
			if (Keyboard.current.f5Key.wasPressedThisFrame) {
			SConfig.poisonResist.Value += 1;}
			}
			// Page 2 reuses F2–F4 for the fire, cold and spore skills.
			if (SkillsMenu.skillsPage == 2 && SConfig.skillPoints.Value >= 1) {
			if (Keyboard.current.f2Key.wasPressedThisFrame) {
			SConfig.fireResist.Value += 1;}
			if (Keyboard.current.f3Key.wasPressedThisFrame) {
			SConfig.coldResist.Value += 1;}
			if (Keyboard.current.f4Key.wasPressedThisFrame) {
			SConfig.sporeResist.Value += 1;}
			}
			// Both checks see the same press in order: from page 5 the first makes it 6 and the
			// second wraps it to 1, so F1 cycles 1, 2, 3, 4, 5, 1.
			if (Keyboard.current.f1Key.wasPressedThisFrame && SkillsMenu.skillsPage != 6) {
			SkillsMenu.skillsPage++;}
			if (Keyboard.current.f1Key.wasPressedThisFrame && SkillsMenu.skillsPage == 6) {
			SkillsMenu.skillsPage = 1;}
			// Only on page 1 while in the airport; zeroing all seven skills frees every point at
			// the next recount.
			if (Keyboard.current.f9Key.wasPressedThisFrame && Character.localCharacter.inAirport && SkillsMenu.skillsPage == 1) {
			SConfig.damageResist.Value = 0;
			SConfig.hungerDrain.Value = 0;
			SConfig.staminaUsage.Value = 0;
			SConfig.poisonResist.Value = 0;
			SConfig.fireResist.Value = 0;
			SConfig.coldResist.Value = 0;
			SConfig.sporeResist.Value = 0;
			}
		}

	/// <summary>
	/// The prefix changes amount by ref and returns void, so AddStatus always runs with the scaled
	/// amount, with no check on which character is affected.
	/// </summary>
	[HarmonyPatch(typeof(CharacterAfflictions), "AddStatus")]
public class AddStatusPatch
{
    [HarmonyPrefix]
    static void ModifyStatus(CharacterAfflictions.STATUSTYPE statusType, ref float amount)
    {
        // 1% less per point up to 25 (×0.75), then 0.5% per point: 35 points gives 0.75 − 10 ×
        // 0.005 = 0.70; the factor reaches 0 at 175.
        if (statusType == CharacterAfflictions.STATUSTYPE.Injury)
        {
            if (SConfig.damageResist.Value <= 25)
                amount *= (1f - (SConfig.damageResist.Value) * 0.01f);
            else if (SConfig.damageResist.Value >= 26)
                amount *= (0.75f - ((SConfig.damageResist.Value) - 25) * 0.005f);
        }
        // 1% per point up to 20 (×0.8), then 0.5%: 30 points gives 0.75.
        if (statusType == CharacterAfflictions.STATUSTYPE.Hunger)
        {
            if (SConfig.hungerDrain.Value <= 20)
                amount *= (1f - (SConfig.hungerDrain.Value) * 0.01f);
            else if (SConfig.hungerDrain.Value >= 21)
                amount *= (0.8f - ((SConfig.hungerDrain.Value) - 20) * 0.005f);
        }
        // Poison, heat, cold and spores share one curve: 2% per point up to 10 (×0.8), 1% up to 40
        // (×0.5), then 0.5%; 50 points gives 0.45, and 0 is reached at 140.
        if (statusType == CharacterAfflictions.STATUSTYPE.Poison)
        {
            if (SConfig.poisonResist.Value <= 10)
                amount *= (1f - (SConfig.poisonResist.Value) * 0.02f);
            else if (SConfig.poisonResist.Value >= 11 && SConfig.poisonResist.Value <= 40)
                amount *= (0.8f - ((SConfig.poisonResist.Value) - 10) * 0.01f);
            else if (SConfig.poisonResist.Value >= 41)
                amount *= (0.5f - ((SConfig.poisonResist.Value) - 40) * 0.005f);
        }
        if (statusType == CharacterAfflictions.STATUSTYPE.Hot)
        {
            if (SConfig.fireResist.Value <= 10)
                amount *= (1f - (SConfig.fireResist.Value) * 0.02f);
            else if (SConfig.fireResist.Value >= 11 && SConfig.fireResist.Value <= 40)
                amount *= (0.8f - ((SConfig.fireResist.Value) - 10) * 0.01f);
            else if (SConfig.fireResist.Value >= 41)
                amount *= (0.5f - ((SConfig.fireResist.Value) - 40) * 0.005f);
        }
        if (statusType == CharacterAfflictions.STATUSTYPE.Cold)
        {
            if (SConfig.coldResist.Value <= 10)
                amount *= (1f - (SConfig.coldResist.Value) * 0.02f);
            else if (SConfig.coldResist.Value >= 11 && SConfig.coldResist.Value <= 40)
                amount *= (0.8f - ((SConfig.coldResist.Value) - 10) * 0.01f);
            else if (SConfig.coldResist.Value >= 41)
                amount *= (0.5f - ((SConfig.coldResist.Value) - 40) * 0.005f);
        }
        if (statusType == CharacterAfflictions.STATUSTYPE.Spores)
        {
            if (SConfig.sporeResist.Value <= 10)
                amount *= (1f - (SConfig.sporeResist.Value) * 0.02f);
            else if (SConfig.sporeResist.Value >= 11 && SConfig.sporeResist.Value <= 40)
                amount *= (0.8f - ((SConfig.sporeResist.Value) - 10) * 0.01f);
            else if (SConfig.sporeResist.Value >= 41)
                amount *= (0.5f - ((SConfig.sporeResist.Value) - 40) * 0.005f);
        }
    }
}

		/// <summary>
		/// While canGainXp is set, each call adds the current reward to XP, then raises the reward
		/// by one.
		/// </summary>
		[HarmonyPatch(typeof(Campfire), "UpdateSafeZone")]
public class XpGain
{
	[HarmonyPostfix]
    static void XPReward() {
	if (SkillsMenu.canGainXp) {
		SConfig.currentXP.Value += SConfig.xpReward.Value;
		// After XPInitialize sets the reward to 1, successive calls add 1, 2, 3, giving totals 1,
		// 3, 6.
		SConfig.xpReward.Value += 1;
	}
   }
}

	[HarmonyPatch]
private static class UsageMult
{
    /// <summary>
    /// Returning true lets the original always run with the scaled usage; e.g. 20 points gives 0.9
    /// − 10 × 0.005 = 0.85.
    /// </summary>
    [HarmonyPatch(typeof(Character), nameof(Character.UseStamina))]
    [HarmonyPrefix]
    private static bool Prefix(Character __instance, ref float usage)
    {
			if (!__instance.IsLocal) {
			return true;}
			// 1% less per point up to 10 (×0.9), 0.5% per point up to 30 (×0.8), then 0.25% per
			// point.
			if (SConfig.staminaUsage.Value <= 10)
				usage *= (1f - (SConfig.staminaUsage.Value) * 0.01f);
        	else if (SConfig.staminaUsage.Value >= 11 && SConfig.staminaUsage.Value <= 30)
                usage *= (0.9f - ((SConfig.staminaUsage.Value) - 10) * 0.005f);
        	else if (SConfig.staminaUsage.Value >= 31)
                usage *= (0.8f - ((SConfig.staminaUsage.Value) - 30) * 0.0025f);
        	return true;
    }
}
}

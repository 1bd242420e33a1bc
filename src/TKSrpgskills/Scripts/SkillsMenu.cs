/*
 * Builds and refreshes an on-screen skills menu. A MainCamera.Update postfix creates ten text
 * objects under the HUD canvas on first use. On every frame it then shows the texts for the
 * current page, derives level, XP to next level and free skill points from the stored values, and
 * writes them into the texts. A SetHeroTitle postfix enables XP gain. These statics are shared
 * with SkillsPatch, whose key handlers change the page and skills.
 */
using BepInEx;
using HarmonyLib;
using UnityEngine;
using TKSrpgskills.Utils;
using TMPro;
using UnityEngine.InputSystem;

namespace TKSrpgskills.Scripts;

[HarmonyPatch]
class SkillsMenu{

		public static GameObject levelDisplay;
		public static GameObject xpDisplay;
		/// <summary>
		/// Null until UpPatch builds the HUD; its null check alone decides whether all ten texts
		/// are created.
		/// </summary>
		public static GameObject pageNumber;
		public static GameObject resistDisplay;
		public static GameObject hungerDisplay;
		public static GameObject staminaUsageDisplay;
		public static GameObject pResistDisplay;
		public static GameObject fResistDisplay;
		public static GameObject cResistDisplay;
		public static GameObject sResistDisplay;
		/// <summary>
		/// 0 until the HUD is built, then 1 to 5; page 5 hides the whole menu.
		/// </summary>
		public static int skillsPage;
		/// <summary>
		/// Derived each frame from currentXP and kept when no level branch matches.
		/// </summary>
		public static int xpToNextLevel;
		/// <summary>
		/// Updated only while page 1 is shown: a reset hint in the airport, empty elsewhere.
		/// </summary>
		public static string resetText;
		/// <summary>
		/// XpGain grants nothing until SetHeroTitle has run once.
		/// </summary>
		public static bool canGainXp = false;

		/// <summary>
		/// Each SetHeroTitle call restarts the campfire reward at 1 and enables XP gain.
		/// </summary>
		[HarmonyPatch(typeof(GUIManager), "SetHeroTitle")]
		[HarmonyPostfix]
		static void XPInitialize() {
			SConfig.xpReward.Value = 1;
			canGainXp = true;
			}

			/// <summary>
			/// Runs after every MainCamera.Update, so the menu is built if needed and redrawn once
			/// per camera frame.
			/// </summary>
			[HarmonyPatch(typeof(MainCamera), "Update")]
			[HarmonyPostfix]
			static void UpPatch(MainCamera __instance) {
			
			// Unity's == also treats a destroyed object as null, so if this text is destroyed all
			// ten texts are created again and the page returns to 1.
			if(pageNumber == null){
				// Looked up by full hierarchy path; Find returns null when nothing is at that
				// path.
				var GUIgameobject = GameObject.Find("GAME/GUIManager/Canvas_HUD");
				
				pageNumber = new GameObject("Page Number");
				// false keeps the local layout values below instead of preserving world position.
				pageNumber.transform.SetParent(GUIgameobject.transform, false);
				// Adding the UI text component gives the object a RectTransform, which the next
				// line fetches.
				pageNumber.AddComponent<TextMeshProUGUI>();
				var canvasRect = pageNumber.GetComponent<RectTransform>();
				// Anchored to the canvas's top-right corner, 150 units left of it; rows step down
				// by 30: page at −100, level −130, XP −160, then page-1 skills from −190 to −280.
				canvasRect.anchoredPosition = new Vector2(-150f, -100f);
				canvasRect.pivot = new Vector2(0.5f, 0.5f);
				canvasRect.anchorMax = new Vector2(1f, 1f);
				canvasRect.anchorMin = new Vector2(1f, 1f);
				canvasRect.sizeDelta = new Vector2(500f, 0f);

				levelDisplay = new GameObject("Level Text");
				levelDisplay.transform.SetParent(GUIgameobject.transform, false);
				levelDisplay.AddComponent<TextMeshProUGUI>();
				var canvasRect2 = levelDisplay.GetComponent<RectTransform>();
				canvasRect2.anchoredPosition = new Vector2(-150f, -130f);
				canvasRect2.pivot = new Vector2(0.5f, 0.5f);
				canvasRect2.anchorMax = new Vector2(1f, 1f);
				canvasRect2.anchorMin = new Vector2(1f, 1f);
				canvasRect2.sizeDelta = new Vector2(500f, 0f);

				xpDisplay = new GameObject("XP Text");
				xpDisplay.transform.SetParent(GUIgameobject.transform, false);
				xpDisplay.AddComponent<TextMeshProUGUI>();
				var canvasRect3 = xpDisplay.GetComponent<RectTransform>();
				canvasRect3.anchoredPosition = new Vector2(-150f, -160f);
				canvasRect3.pivot = new Vector2(0.5f, 0.5f);
				canvasRect3.anchorMax = new Vector2(1f, 1f);
				canvasRect3.anchorMin = new Vector2(1f, 1f);
				canvasRect3.sizeDelta = new Vector2(500f, 0f);

				resistDisplay = new GameObject("resistance Text");
				resistDisplay.transform.SetParent(GUIgameobject.transform, false);
				resistDisplay.AddComponent<TextMeshProUGUI>();
				var canvasRect4 = resistDisplay.GetComponent<RectTransform>();
				canvasRect4.anchoredPosition = new Vector2(-150f, -190f);
				canvasRect4.pivot = new Vector2(0.5f, 0.5f);
				canvasRect4.anchorMax = new Vector2(1f, 1f);
				canvasRect4.anchorMin = new Vector2(1f, 1f);
				canvasRect4.sizeDelta = new Vector2(500f, 0f);

				hungerDisplay = new GameObject("hunger Text");
				hungerDisplay.transform.SetParent(GUIgameobject.transform, false);
				hungerDisplay.AddComponent<TextMeshProUGUI>();
				var canvasRect5 = hungerDisplay.GetComponent<RectTransform>();
				canvasRect5.anchoredPosition = new Vector2(-150f, -220f);
				canvasRect5.pivot = new Vector2(0.5f, 0.5f);
				canvasRect5.anchorMax = new Vector2(1f, 1f);
				canvasRect5.anchorMin = new Vector2(1f, 1f);
				canvasRect5.sizeDelta = new Vector2(500f, 0f);

				staminaUsageDisplay = new GameObject("stamina Text");
				staminaUsageDisplay.transform.SetParent(GUIgameobject.transform, false);
				staminaUsageDisplay.AddComponent<TextMeshProUGUI>();
				var canvasRect6 = staminaUsageDisplay.GetComponent<RectTransform>();
				canvasRect6.anchoredPosition = new Vector2(-150f, -250f);
				canvasRect6.pivot = new Vector2(0.5f, 0.5f);
				canvasRect6.anchorMax = new Vector2(1f, 1f);
				canvasRect6.anchorMin = new Vector2(1f, 1f);
				canvasRect6.sizeDelta = new Vector2(500f, 0f);

				pResistDisplay = new GameObject("poison Text");
				pResistDisplay.transform.SetParent(GUIgameobject.transform, false);
				pResistDisplay.AddComponent<TextMeshProUGUI>();
				var canvasRect7 = pResistDisplay.GetComponent<RectTransform>();
				canvasRect7.anchoredPosition = new Vector2(-150f, -280f);
				canvasRect7.pivot = new Vector2(0.5f, 0.5f);
				canvasRect7.anchorMax = new Vector2(1f, 1f);
				canvasRect7.anchorMin = new Vector2(1f, 1f);
				canvasRect7.sizeDelta = new Vector2(500f, 0f);

				fResistDisplay = new GameObject("fire Text");
				fResistDisplay.transform.SetParent(GUIgameobject.transform, false);
				fResistDisplay.AddComponent<TextMeshProUGUI>();
				var canvasRect8 = fResistDisplay.GetComponent<RectTransform>();
				// Page-2 rows reuse the −190, −220 and −250 slots of the injury, hunger and
				// stamina rows; the two sets are never active together.
				canvasRect8.anchoredPosition = new Vector2(-150f, -190f);
				canvasRect8.pivot = new Vector2(0.5f, 0.5f);
				canvasRect8.anchorMax = new Vector2(1f, 1f);
				canvasRect8.anchorMin = new Vector2(1f, 1f);
				canvasRect8.sizeDelta = new Vector2(500f, 0f);

				cResistDisplay = new GameObject("cold Text");
				cResistDisplay.transform.SetParent(GUIgameobject.transform, false);
				cResistDisplay.AddComponent<TextMeshProUGUI>();
				var canvasRect9 = cResistDisplay.GetComponent<RectTransform>();
				canvasRect9.anchoredPosition = new Vector2(-150f, -220f);
				canvasRect9.pivot = new Vector2(0.5f, 0.5f);
				canvasRect9.anchorMax = new Vector2(1f, 1f);
				canvasRect9.anchorMin = new Vector2(1f, 1f);
				canvasRect9.sizeDelta = new Vector2(500f, 0f);

				sResistDisplay = new GameObject("spore Text");
				sResistDisplay.transform.SetParent(GUIgameobject.transform, false);
				sResistDisplay.AddComponent<TextMeshProUGUI>();
				var canvasRect10 = sResistDisplay.GetComponent<RectTransform>();
				canvasRect10.anchoredPosition = new Vector2(-150f, -250f);
				canvasRect10.pivot = new Vector2(0.5f, 0.5f);
				canvasRect10.anchorMax = new Vector2(1f, 1f);
				canvasRect10.anchorMin = new Vector2(1f, 1f);
				canvasRect10.sizeDelta = new Vector2(500f, 0f);

				skillsPage = 1;
			}
			// Page 5 hides every text, yet the values below are still recomputed.
			if (skillsPage == 5) {
			pageNumber.SetActive(false);
			levelDisplay.SetActive(false);
			xpDisplay.SetActive(false);
			resistDisplay.SetActive(false);
			hungerDisplay.SetActive(false);
			staminaUsageDisplay.SetActive(false);
			pResistDisplay.SetActive(false);
			fResistDisplay.SetActive(false);
			cResistDisplay.SetActive(false);
			sResistDisplay.SetActive(false);
			}
			// Because the airport check runs only here, the level line keeps the last page-1 reset
			// hint on pages 2 to 5.
			if (skillsPage == 1) {
			if (Character.localCharacter.inAirport) {
			resetText = "(reset: f9)";}
			if (!Character.localCharacter.inAirport) {
			resetText = "";}
			pageNumber.SetActive(true);
			levelDisplay.SetActive(true);
			xpDisplay.SetActive(true);
			resistDisplay.SetActive(true);
			hungerDisplay.SetActive(true);
			staminaUsageDisplay.SetActive(true);
			pResistDisplay.SetActive(true);
			fResistDisplay.SetActive(false);
			cResistDisplay.SetActive(false);
			sResistDisplay.SetActive(false);
			}
			if (skillsPage == 2) {
			pageNumber.SetActive(true);
			levelDisplay.SetActive(true);
			xpDisplay.SetActive(true);
			resistDisplay.SetActive(false);
			hungerDisplay.SetActive(false);
			staminaUsageDisplay.SetActive(false);
			pResistDisplay.SetActive(false);
			fResistDisplay.SetActive(true);
			cResistDisplay.SetActive(true);
			sResistDisplay.SetActive(true);
			}
			// Pages 3 and 4 show only the page, level and XP rows.
			if (skillsPage == 3) {
			pageNumber.SetActive(true);
			levelDisplay.SetActive(true);
			xpDisplay.SetActive(true);
			resistDisplay.SetActive(false);
			hungerDisplay.SetActive(false);
			staminaUsageDisplay.SetActive(false);
			pResistDisplay.SetActive(false);
			fResistDisplay.SetActive(false);
			cResistDisplay.SetActive(false);
			sResistDisplay.SetActive(false);
			}
			if (skillsPage == 4) {
			pageNumber.SetActive(true);
			levelDisplay.SetActive(true);
			xpDisplay.SetActive(true);
			resistDisplay.SetActive(false);
			hungerDisplay.SetActive(false);
			staminaUsageDisplay.SetActive(false);
			pResistDisplay.SetActive(false);
			fResistDisplay.SetActive(false);
			cResistDisplay.SetActive(false);
			sResistDisplay.SetActive(false);
			}


			// Always true once the HUD is built, since the page is then 1 to 5.
			if(skillsPage != 0){
			// Fixed thresholds: 0 XP is level 0, 1–2 level 1, 3–5 level 2, 6–9 level 3, 10–14
			// level 4; xpToNextLevel is the gap to the next threshold, e.g. 7 XP gives 3. Negative
			// XP matches no branch, so level and xpToNextLevel keep their earlier values.
			if (SConfig.currentXP.Value == 0){
			xpToNextLevel = 1 - SConfig.currentXP.Value;
			SConfig.currentLevel.Value = 0;}

			if (SConfig.currentXP.Value>= 1 && SConfig.currentXP.Value <= 2){
			xpToNextLevel = 3 - SConfig.currentXP.Value;
			SConfig.currentLevel.Value = 1;}

			if (SConfig.currentXP.Value>= 3 && SConfig.currentXP.Value <= 5){
			xpToNextLevel = 6 - SConfig.currentXP.Value;
			SConfig.currentLevel.Value = 2;}

			if (SConfig.currentXP.Value>= 6 && SConfig.currentXP.Value <= 9){
			xpToNextLevel = 10 - SConfig.currentXP.Value;
			SConfig.currentLevel.Value = 3;}

			if (SConfig.currentXP.Value>= 10 && SConfig.currentXP.Value <= 14){
			xpToNextLevel = 15 - SConfig.currentXP.Value;
			SConfig.currentLevel.Value = 4;}

			// From 15 XP each 6 XP adds a level: at 20 XP the remainder is 5, so 1 XP to go and
			// level 3 + 15 / 6 = 5 by integer division; at 21 XP, level 6 with 6 to go.
			if (SConfig.currentXP.Value>= 15){
			xpToNextLevel = 6- ((SConfig.currentXP.Value)-15)%6;
			SConfig.currentLevel.Value = 3 + (((SConfig.currentXP.Value)-(((SConfig.currentXP.Value)-15)%6))/6);}
			// Free points are level minus all seven skills, e.g. level 5 with 3 spent gives 2;
			// this is negative when skills exceed the level, and the key handlers then refuse to
			// spend.
			SConfig.skillPoints.Value = (SConfig.currentLevel.Value)-((SConfig.damageResist.Value)+(SConfig.hungerDrain.Value)+(SConfig.staminaUsage.Value)+(SConfig.poisonResist.Value)+(SConfig.fireResist.Value)+(SConfig.coldResist.Value)+(SConfig.sporeResist.Value));
			// Every text is refreshed each frame, whether visible or not.
			TextMeshProUGUI pageNtxt = pageNumber.GetComponent<TextMeshProUGUI>();
			pageNtxt.text ="Page: "+ skillsPage.ToString() + "(f1)";
			TextMeshProUGUI levelTxt = levelDisplay.GetComponent<TextMeshProUGUI>();
			// The hint is appended with no separator, e.g. "Level: 5(reset: f9)".
			levelTxt.text = "Level: " + SConfig.currentLevel.Value.ToString() + resetText;
			TextMeshProUGUI xptxt = xpDisplay.GetComponent<TextMeshProUGUI>();
			xptxt.text = "XP to next level: " + xpToNextLevel.ToString() + " Points:" + SConfig.skillPoints.Value.ToString();
			TextMeshProUGUI resisttxt = resistDisplay.GetComponent<TextMeshProUGUI>();
			// These key hints match the keys UpdateLevels checks on each page.
			resisttxt.text = "Injury Resist: " + SConfig.damageResist.Value.ToString() + "(f2)";
			TextMeshProUGUI hungerTxt = hungerDisplay.GetComponent<TextMeshProUGUI>();
			hungerTxt.text = "Hunger Drain: " + SConfig.hungerDrain.Value.ToString() + "(f3)";
			TextMeshProUGUI staminaTxt = staminaUsageDisplay.GetComponent<TextMeshProUGUI>();
			staminaTxt.text = "Stamina Usage: " + SConfig.staminaUsage.Value.ToString() + "(f4)";
			TextMeshProUGUI pResistTxt = pResistDisplay.GetComponent<TextMeshProUGUI>();
			pResistTxt.text = "Poison Resist: " + SConfig.poisonResist.Value.ToString() + "(f5)";
			TextMeshProUGUI fResistTxt = fResistDisplay.GetComponent<TextMeshProUGUI>();
			fResistTxt.text = "Fire Resist: " + SConfig.fireResist.Value.ToString() + "(f2)";
			TextMeshProUGUI cResistTxt = cResistDisplay.GetComponent<TextMeshProUGUI>();
			cResistTxt.text = "Cold Resist: " + SConfig.coldResist.Value.ToString() + "(f3)";
			TextMeshProUGUI sResistTxt = sResistDisplay.GetComponent<TextMeshProUGUI>();
			sResistTxt.text = "Spore Resist: " + SConfig.sporeResist.Value.ToString() + "(f4)";
			}
		}
}

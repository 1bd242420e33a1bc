// Stand-in for the game and the mod loader around the plug-in: the scene that the patches look for,
// the loader's part that starts each plug-in, and the frames in which the game calls the patched methods.
using System.Reflection;
using BepInEx;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

public class GameHost
{
	public readonly GUIManager guiManager;
	public readonly MainCamera mainCamera;
	public readonly Campfire campfire;
	public readonly Character local;
	public readonly Character remote;
	private readonly Transform canvas;

	/// <summary>GAME/GUIManager/Canvas_HUD, a camera, a campfire, the local character and one other.</summary>
	public GameHost()
	{
		var game = new GameObject("GAME");
		guiManager = new GameObject("GUIManager").AddComponent<GUIManager>();
		guiManager.transform.SetParent(game.transform, false);
		canvas = new GameObject("Canvas_HUD").transform;
		canvas.SetParent(guiManager.transform, false);
		mainCamera = new GameObject("MainCamera").AddComponent<MainCamera>();
		campfire = new GameObject("Campfire").AddComponent<Campfire>();
		local = new GameObject("Character").AddComponent<Character>();
		local.IsLocal = true;
		local.gameObject.AddComponent<CharacterAfflictions>();
		Character.localCharacter = local;
		remote = new GameObject("Character").AddComponent<Character>();
	}

	/// <summary>The mod loader's part: each plug-in class of the assembly is added to a new object, which runs its Awake.</summary>
	public static void LoadPlugins(Assembly assembly)
	{
		foreach (var type in assembly.GetTypes())
			if (type.IsSubclassOf(typeof(BaseUnityPlugin)) && type.GetCustomAttribute<BepInPlugin>() != null)
				new GameObject(type.Name).AddComponent(type);
	}

	/// <summary>One frame, with the key pressed during it.</summary>
	public void Frame(KeyControl? key = null)
	{
		if (key != null)
			key.wasPressedThisFrame = true;
		mainCamera.Update();
		guiManager.LateUpdate();
		if (key != null)
			key.wasPressedThisFrame = false;
	}

	/// <summary>A typed line of the start: its frame, then one more to redraw the HUD, and the rows it shows.</summary>
	public List<string> Play(KeyControl? key = null)
	{
		Frame(key);
		Frame();
		return HudRows();
	}

	/// <summary>The texts of the active HUD rows, top to bottom.</summary>
	public List<string> HudRows() => canvas.children.Select(row => row.gameObject).Where(row => row.activeSelf)
		.OrderByDescending(row => row.GetComponent<RectTransform>().anchoredPosition.y)
		.Select(row => row.GetComponent<TextMeshProUGUI>().text).ToList();
}

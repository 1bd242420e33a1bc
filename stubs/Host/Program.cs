// The start: stands in for the game around the plug-in. It builds the scene, loads the plug-in as the
// mod loader does, and plays each typed line, printing the active HUD rows after it.
using System.Globalization;
using System.Reflection;
using UnityEngine.InputSystem;

// Parses numbers in the invariant culture, builds the scene, loads the plug-in and runs one frame;
// each recognised line then plays two frames, while unknown lines play none.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var host = new GameHost();
GameHost.LoadPlugins(Assembly.Load("TKSrpgskills"));
host.Frame();
var keyboard = Keyboard.current;
while (Console.ReadLine() is { } line)
{
	KeyControl? key = null;
	switch (line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
	{
		case ["f1"]: key = keyboard.f1Key; break;
		case ["f2"]: key = keyboard.f2Key; break;
		case ["f3"]: key = keyboard.f3Key; break;
		case ["f4"]: key = keyboard.f4Key; break;
		case ["f5"]: key = keyboard.f5Key; break;
		case ["f9"]: key = keyboard.f9Key; break;
		case ["title"]: host.guiManager.SetHeroTitle("title"); break;
		case ["campfire"]: host.campfire.UpdateSafeZone(); break;
		case ["airport", "on"]: host.local.inAirport = true; break;
		case ["airport", "off"]: host.local.inAirport = false; break;
		case ["status", var name, var text] when Enum.IsDefined(typeof(CharacterAfflictions.STATUSTYPE), name) && float.TryParse(text, out var amount):
			var type = Enum.Parse<CharacterAfflictions.STATUSTYPE>(name);
			var afflictions = host.local.GetComponent<CharacterAfflictions>();
			afflictions.AddStatus(type, amount);
			Console.WriteLine($"{type}: {afflictions.currentStatuses[(int)type]}");
			break;
		case ["stamina", var text, .. var who] when who is [] or ["remote"] && float.TryParse(text, out var usage):
			var character = who is [] ? host.local : host.remote;
			character.UseStamina(usage);
			Console.WriteLine($"stamina: {character.stamina}");
			break;
		default:
			Console.WriteLine($"unknown line: {line}");
			continue;
	}
	foreach (var row in host.Play(key))
		Console.WriteLine(row);
}

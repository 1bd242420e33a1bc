// Stand-in for the game's own classes that the plug-in patches. Each patched method is kept from
// inlining, so that Harmony's patch runs whenever it is called.
using System.Runtime.CompilerServices;
using UnityEngine;

public class GUIManager : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void LateUpdate() { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetHeroTitle(string text) { }
}

public class MainCamera : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update() { }
}

public class Campfire : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateSafeZone() { }
}

public class Character : MonoBehaviour
{
	public static Character localCharacter = null!;
	public bool inAirport;
	public bool IsLocal;
	public float stamina = 100f;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UseStamina(float usage) => stamina -= usage;
}

public class CharacterAfflictions : MonoBehaviour
{
	public enum STATUSTYPE { Injury, Hunger, Cold, Poison, Hot, Spores }

	public readonly float[] currentStatuses = new float[6];

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void AddStatus(STATUSTYPE statusType, float amount) => currentStatuses[(int)statusType] += amount;
}

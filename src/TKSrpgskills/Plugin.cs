/*
 * BepInEx entry point that stores the logger, applies this assembly's Harmony patches, then binds
 * the SConfig entries.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using System.Reflection;

namespace TKSrpgskills;

[BepInPlugin(Id, "TKSrpgskills", "0.2.0")]
public class Plugin : BaseUnityPlugin
{
    public const string Id = "com.github.Valtarel.TKSrpgskills";
    private readonly Harmony _harmony = new(Id);
    internal static ManualLogSource Log { get; private set; } = null!;

    private void Awake()
    {
        Log = Logger;
        Log.LogInfo($"Plugin {Name} is loaded!");
        _harmony.PatchAll(Assembly.GetExecutingAssembly());
        // SConfig fields stay null until this runs, and every patch reads them.
        Utils.SConfig.AllConfigs(Config);
    }

    public static string Name => "TKSrpgskills";
    public static string Version => "0.2.0";
}

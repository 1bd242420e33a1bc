/*
 * Patcher class marker with optional id, name and version; its uses are compiled only when
 * CodeGeneration is defined.
 */
using System;
using System.Diagnostics;

namespace BepInEx.Preloader.Core.Patching;
[Conditional("CodeGeneration")]
[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
internal sealed class PatcherAutoPluginAttribute(string? id = null, string? name = null, string? version = null) : Attribute;

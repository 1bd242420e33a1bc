/*
 * Class marker taking optional id, name and version; its uses are compiled only when
 * CodeGeneration is defined.
 */
using System;
using System.Diagnostics;

namespace BepInEx;

[Conditional("CodeGeneration")]
[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
internal sealed class BepInAutoPluginAttribute(string? id = null, string? name = null, string? version = null) : Attribute;

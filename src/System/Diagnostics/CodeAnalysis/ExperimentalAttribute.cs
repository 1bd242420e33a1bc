namespace System.Diagnostics.CodeAnalysis;

/// <summary>
/// Specifies that a type or member is experimental
/// and should only be used for testing purposes.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module |
    AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor |
    AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field |
    AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Delegate, Inherited = false)]
[ExcludeFromCodeCoverage]
internal sealed class ExperimentalAttribute(string diagnosticId) : Attribute
{
    /// <summary>
    /// Gets the ID that the compiler will use when reporting a use of the API the attribute applies to.
    /// </summary>
    public string DiagnosticId { get; } = diagnosticId;

    /// <summary>
    /// Gets or sets the URL for corresponding documentation.
    /// The API accepts a format string instead of an actual URL, creating a generic URL that includes the diagnostic ID.
    /// </summary>
    public string? UrlFormat { get; set; }
}

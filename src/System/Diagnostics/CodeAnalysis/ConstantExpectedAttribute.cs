namespace System.Diagnostics.CodeAnalysis;

/// <summary>Indicates that the specified method parameter expects a constant value.</summary>
/// <remarks>
/// The constant value may have a well-defined set of values (such as with <see cref="T:System.Runtime.CompilerServices.CallerArgumentExpressionAttribute" />) or
/// may have a well-defined range of values with upper and lower bounds defined.
/// </remarks>
[AttributeUsage(AttributeTargets.Parameter, Inherited = false)]
[ExcludeFromCodeCoverage]
internal sealed class ConstantExpectedAttribute : Attribute
{
    /// <summary>Gets or sets the minimum bound of the expected value.</summary>
    /// <remarks>
    /// This value is null if the constant expectation has a discreet set of expected values.
    /// </remarks>
    public object Min { get; set; } = null!;

    /// <summary>Gets or sets the maximum bound of the expected value.</summary>
    /// <remarks>
    /// This value is null if the constant expectation has a discreet set of expected values.
    /// </remarks>
    public object Max { get; set; } = null!;
}

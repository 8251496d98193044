using Microsoft.Extensions.Localization;

namespace unifiedcr.module.drivers.morpho.extensions;

/// <summary>
/// Extension methods for IStringLocalizer to simplify error localization.
/// </summary>
internal static class LocalizerExtensions
{
    /// <summary>
    /// Gets localized error message for a Morpho Kit error code, with fallback.
    /// </summary>
    /// <param name="localizer">The string localizer instance</param>
    /// <param name="statusCode">The Morpho Kit error status code</param>
    /// <returns>Localized error message or fallback message if not found</returns>
    public static string GetLocalizedMorphoKitError(this IStringLocalizer localizer, int statusCode)
    {
        // The status code forms part of the key name, so each code needs its own resource key; a
        // missing or empty entry falls back to a plain text with the raw code instead of showing
        // the key name.
        var localized = localizer[$"morpho_kit_err_{statusCode}"];
        return localized.ResourceNotFound || string.IsNullOrEmpty(localized) ? $"Status code: {statusCode}" : localized;
    }

    /// <summary>
    /// Gets localized acquisition error message for a Morpho Kit acquisition status code, with fallback.
    /// </summary>
    /// <param name="localizer">The string localizer instance</param>
    /// <param name="statusCode">The Morpho Kit acquisition status code</param>
    /// <returns>Localized error message or fallback message if not found</returns>
    public static string GetLocalizedMorphoKitAcqError(this IStringLocalizer localizer, int statusCode)
    {
        // Acquisition codes use a separate key prefix from general kit errors, so the same number
        // can carry different texts in the two tables; lookups that miss fall back to the raw
        // code.
        var localized = localizer[$"morpho_kit_acq_err_{statusCode}"];
        return localized.ResourceNotFound || string.IsNullOrEmpty(localized) ? $"Acquisition status code: {statusCode}" : localized;
    }
}

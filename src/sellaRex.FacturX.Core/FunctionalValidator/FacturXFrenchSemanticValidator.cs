using System.IO;
using System.Threading;
using System.Threading.Tasks;
using sellaRex.FacturX.Core.FunctionalValidator.Types;
using sellaRex.FacturX.Core.Validator;

namespace sellaRex.FacturX.Core.FunctionalValidator;

/// <summary>
/// Validates FacturX payloads against the French semantic validation schema (XP Z12-012).
/// Operates independently of conformance level, applies uniformly to all French public market documents.
/// </summary>
internal static class FacturXFrenchSemanticValidator
{
    /// <summary>
    /// Returns the Schematron schema version of the semantic validation rules (XP Z12-012 version). Useful for logging or diagnostics.
    /// </summary>
    public static string SchematronVersion => CommonValidationHelpers.GetSchematronVersion(SchematronFormat.XP_Z12_012);

    /// <inheritdoc cref="Validate(Stream, bool, FacturXValidationErrors.Language, bool, CancellationToken)"/>
    public static async Task<FacturXValidationResult> Validate(
        Stream payload,
        bool includeErrorDetails = false,
        FacturXValidationErrors.Language language = FacturXValidationErrors.Language.EN,
        CancellationToken cancellationToken = default)
    {
        // This overload always treats Schematron report hits as errors.
        return await Validate(payload, includeErrorDetails, language, true, cancellationToken);
    }

    /// <summary>
    /// Validates a FacturX document against the French semantic validation schema (XP Z12-012).
    /// </summary>
    /// <param name="payload">Stream containing the FacturX document.</param>
    /// <param name="includeErrorDetails">Whether to include detailed validation error messages.</param>
    /// <param name="language">Language for validation error messages (EN or FR).</param>
    /// <param name="treatReportsAsErrors">
    /// When true, Schematron &lt;report&gt; element hits are validation errors. When false, they
    /// are logged as warnings.
    /// </param>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    /// <returns>Validation result with errors if validation fails.</returns>
    public static async Task<FacturXValidationResult> Validate(
        Stream payload,
        bool includeErrorDetails,
        FacturXValidationErrors.Language language,
        bool treatReportsAsErrors,
        CancellationToken cancellationToken = default)
    {
        // A parse failure is returned unchanged, and the schema is not loaded.
        var (doc, parseFailure) = await CommonValidationHelpers.ParseXmlFromStreamAsync(payload, cancellationToken);
        if (!parseFailure.IsValid || doc == null)
        {
            return parseFailure;
        }

        // This schema is selected for every payload, whatever its conformance level.
        var schema = CommonValidationHelpers.LoadValidationSchema(SchematronFormat.XP_Z12_012);
        if (schema == null)
        {
            return FacturXValidationResult.FromFailure(
                "SchemaLoadError",
                "Could not load French semantic validation schema (XP Z12-012)");
        }

        // FrenchFunctionalComplianceFailed keeps French semantic failures apart from conformance
        // level failures, which use FunctionalComplianceFailed. Report hits count as errors only
        // when treatReportsAsErrors is true.
        return CommonValidationHelpers.ValidateXmlWithSchematron(
            doc,
            schema,
            "French_Semantic_XP_Z12-012",
            FacturXValidationErrors.Name.FrenchFunctionalComplianceFailed,
            includeErrorDetails,
            language,
            treatReportsAsErrors);
    }
}

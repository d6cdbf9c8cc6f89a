using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using sellaRex.FacturX.Core.FunctionalValidator.Types;
using sellaRex.FacturX.Core.Validator;

namespace sellaRex.FacturX.Core.FunctionalValidator;

/// <summary>
/// CDAR format validation (BR-FR-CDV rules).
/// Handles only CDAR format.
/// </summary>
internal static class FacturXCdarFunctionalValidator
{
    /// <summary>
    /// Returns the Schematron schema version of the CDAR validation rules (XP Z12-012 version). Useful for logging or diagnostics.
    /// </summary>
    public static string SchematronVersion => CommonValidationHelpers.GetSchematronVersion(SchematronFormat.CDAR);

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

    /// <param name="treatReportsAsErrors">
    /// When true (default), Schematron &lt;report&gt; entries are treated as errors. When false, reports are only logged as warnings.
    /// </param>
    public static async Task<FacturXValidationResult> Validate(
        Stream payload,
        bool includeErrorDetails,
        FacturXValidationErrors.Language language,
        bool treatReportsAsErrors,
        CancellationToken cancellationToken = default)
    {
        // A parse failure is returned unchanged, so the schema is never loaded for input that did
        // not parse.
        var (doc, parseFailure) = await CommonValidationHelpers.ParseXmlFromStreamAsync(payload, cancellationToken);
        if (!parseFailure.IsValid || doc == null)
        {
            return parseFailure;
        }

        // A schema that cannot be loaded gives a "SchemaLoadError" failure instead of an
        // exception.
        var schema = CommonValidationHelpers.LoadValidationSchema(SchematronFormat.CDAR);
        if (schema == null)
        {
            return FacturXValidationResult.FromFailure(
                "SchemaLoadError",
                "Could not load CDAR validation schema (BR-FR-CDV)");
        }

        // Report hits count as errors only when treatReportsAsErrors is true. The label and error
        // name tie failures to the CDAR rule set.
        return CommonValidationHelpers.ValidateXmlWithSchematron(
            doc,
            schema,
            "CDAR_BR-FR-CDV",
            FacturXValidationErrors.Name.FunctionalComplianceFailed,
            includeErrorDetails,
            language,
            treatReportsAsErrors);
    }
}

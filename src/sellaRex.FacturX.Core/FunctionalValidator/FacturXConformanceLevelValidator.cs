using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using sellaRex.FacturX.Core.FunctionalValidator.Types;
using sellaRex.FacturX.Core.Validator;

namespace sellaRex.FacturX.Core.FunctionalValidator;

/// <summary>
/// Validates FacturX payloads against the conformance level rules (EN16931), which apply to
/// the document structure and must be checked first.
/// </summary>
internal static class FacturXConformanceLevelValidator
{
    /// <summary>
    /// Returns the Schematron schema version of the conformance level rules (EN16931). Useful for logging or diagnostics.
    /// </summary>
    public static string SchematronVersion => CommonValidationHelpers.GetSchematronVersion(SchematronFormat.EN16931);

    /// <inheritdoc cref="Validate(Stream, bool, FacturXValidationErrors.Language, bool, CancellationToken)"/>
    public static async Task<(FacturXValidationResult, FacturXFormat?, System.Xml.XmlDocument?)> Validate(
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
    /// <returns>
    /// A tuple containing:
    /// <list type="bullet">
    /// <item><description>Validation result with pass/fail status and optional error details</description></item>
    /// <item><description>The detected FacturX format (or null if detection failed)</description></item>
    /// <item><description>The parsed XML document (reusable for further validation to avoid redundant parsing)</description></item>
    /// </list>
    /// </returns>
    public static async Task<(FacturXValidationResult, FacturXFormat?, System.Xml.XmlDocument?)> Validate(
        Stream payload,
        bool includeErrorDetails,
        FacturXValidationErrors.Language language,
        bool treatReportsAsErrors,
        CancellationToken cancellationToken = default)
    {
        // On a parse failure, neither a format nor a document is returned, so callers have nothing
        // to reuse.
        var (doc, parseFailure) = await CommonValidationHelpers.ParseXmlFromStreamAsync(payload, cancellationToken);
        if (!parseFailure.IsValid || doc == null)
        {
            return (parseFailure, null, null);
        }

        // Parsing consumed the stream, and format detection reads it again from the start. The
        // payload must therefore be seekable, because setting Position throws on a stream that is
        // not.
        payload.Position = 0;
        FacturXFormat facturXFormat;
        try
        {
            // Only an InvalidOperationException from detection becomes a failure result. The
            // parsed document is still returned.
            facturXFormat = FacturXHelpers.EnsureValidFacturXFormat(payload);
        }
        catch (InvalidOperationException ex)
        {
            var failure = FacturXValidationResult.FromFailure("InvalidConformanceLevel", ex.Message);
            return (failure, null, doc);
        }

        // A format with no Schematron mapping is reported valid, and no rules are run.
        if (facturXFormat.ToSchematronFormat() == SchematronFormat.None)
        {
            var notApplicable = FacturXValidationResult.Valid();
            return (notApplicable, facturXFormat, doc);
        }

        var schema = CommonValidationHelpers.LoadValidationSchema(facturXFormat.ToSchematronFormat());
        if (schema == null)
        {
            var failure = FacturXValidationResult.FromFailure("SchemaLoadError", $"Could not load validation schema for {facturXFormat}");
            return (failure, facturXFormat, doc);
        }

        // The format name labels the failures from this rule set.
        var result = CommonValidationHelpers.ValidateXmlWithSchematron(
            doc,
            schema,
            facturXFormat.ToString(),
            FacturXValidationErrors.Name.FunctionalComplianceFailed,
            includeErrorDetails,
            language,
            treatReportsAsErrors);

        // The parsed document is returned so that later validators can skip a second parse.
        return (result, facturXFormat, doc);
    }
}

using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.XPath;
using sellaRex.FacturX.Core.Validator;

namespace sellaRex.FacturX.Core.FunctionalValidator;

/// <summary>
/// Flux 10 e-reporting format validation (Schematron rules).
/// Handles only Flux 10 e-reporting format.
/// </summary>
internal static class FacturXFlux10FunctionalValidator
{
    /// <summary>
    /// Returns the Schematron schema version of the Flux 10 e-reporting validation rules. Useful for logging or diagnostics.
    /// </summary>
    public static string SchematronVersion => CommonValidationHelpers.GetSchematronVersion(SchematronFormat.Flux10);

    /// <summary>
    /// Validates a Flux 10 e-reporting document against its Schematron rules.
    /// </summary>
    public static Task<FacturXValidationResult> Validate(
        Stream payload,
        bool includeErrorDetails,
        FacturXValidationErrors.Language language,
        bool treatReportsAsErrors,
        CancellationToken cancellationToken = default)
    {
        // Cancellation is checked only once, here. The rest of the work is synchronous, so every
        // path returns an already completed task.
        cancellationToken.ThrowIfCancellationRequested();

        // This parses to an XPath navigator without async reads. The navigator overload of
        // ValidateXmlWithSchematron is used below.
        var (nav, parseFailure) = CommonValidationHelpers.ParseXPathDocumentFromStream(payload);
        if (!parseFailure.IsValid || nav == null)
        {
            return Task.FromResult(parseFailure);
        }

        // A missing schema is reported as a "SchemaLoadError" failure, not thrown.
        var schema = CommonValidationHelpers.LoadValidationSchema(SchematronFormat.Flux10);
        if (schema == null)
        {
            return Task.FromResult(FacturXValidationResult.FromFailure(
                "SchemaLoadError",
                "Could not load Flux 10 validation schema"));
        }

        return Task.FromResult(CommonValidationHelpers.ValidateXmlWithSchematron(
            nav,
            schema,
            "FLUX10_E-REPORTING",
            FacturXValidationErrors.Name.FunctionalComplianceFailed,
            includeErrorDetails,
            language,
            treatReportsAsErrors));
    }
}

using System.IO;
using System.Threading;
using System.Threading.Tasks;
using sellaRex.FacturX.Core.FunctionalValidator.Types;
using sellaRex.FacturX.Core.Validator;

namespace sellaRex.FacturX.Core.FunctionalValidator
{
    /// <summary>
    /// Result from running all applicable functional validators on a FacturX document.
    /// </summary>
    public class CombinedValidationResult
    {
        /// <summary>
        /// Gets or sets the result of the EN16931 conformance level validation.
        /// </summary>
        public FacturXValidationResult ConformanceLevelResult { get; set; } = FacturXValidationResult.Valid();

        /// <summary>
        /// Gets or sets the result of the French semantic validation (XP Z12-012).
        /// </summary>
        public FacturXValidationResult FrenchSemanticResult { get; set; } = FacturXValidationResult.Valid();

        /// <summary>
        /// Gets or sets the merged overall result combining both validation levels.
        /// </summary>
        public FacturXValidationResult OverallResult { get; set; } = FacturXValidationResult.Valid();

        /// <summary>
        /// Gets or sets the detected FacturX format, useful for logging and diagnostics.
        /// </summary>
        public FacturXFormat? DetectedFormat { get; set; }

        /// <summary>
        /// Indicates whether all applicable validations passed.
        /// </summary>
        public bool IsValid => OverallResult.IsValid;
    }

    /// <summary>
    /// Orchestrates functional validation of FacturX documents by composing the
    /// conformance level validator and the French semantic (XP Z12-012) validator.
    /// </summary>
    internal static class FacturXCombinedValidator
    {
        /// <summary>
        /// Returns the Schematron schema version of the conformance level rules (EN16931). Useful for logging or diagnostics.
        /// </summary>
        public static string ConformanceLevelSchematronVersion => FacturXConformanceLevelValidator.SchematronVersion;

        /// <summary>
        /// Returns the Schematron schema version of the semantic validation rules (XP Z12-012 version). Useful for logging or diagnostics.
        /// </summary>
        public static string FrenchSemanticSchematronVersion => FacturXFrenchSemanticValidator.SchematronVersion;


        /// <inheritdoc cref="Validate(Stream, bool, FacturXValidationErrors.Language, bool, bool, CancellationToken)"/>
        public static async Task<CombinedValidationResult> Validate(
            Stream payload,
            bool includeErrorDetails = false,
            FacturXValidationErrors.Language language = FacturXValidationErrors.Language.EN,
            bool continueOnError = false,
            CancellationToken cancellationToken = default)
        {
            // Forwards with treatReportsAsErrors set to true, so by default Schematron report hits
            // count as errors rather than warnings.
            return await Validate(
                payload, includeErrorDetails, language, continueOnError, true, cancellationToken);
        }

        /// <summary>
        /// Runs the conformance level validation, then the French semantic validation when applicable,
        /// and merges both results.
        /// </summary>
        /// <param name="treatReportsAsErrors">
        /// When true, Schematron &lt;report&gt; element hits are validation errors. When false, they
        /// are logged as warnings.
        /// </param>
        public static async Task<CombinedValidationResult> Validate(
            Stream payload,
            bool includeErrorDetails,
            FacturXValidationErrors.Language language,
            bool continueOnError,
            bool treatReportsAsErrors,
            CancellationToken cancellationToken = default)
        {
            // The conformance validator also returns the detected format and the parsed document;
            // a null document means the payload could not be parsed.
            var (conformanceResult, facturXFormat, doc) =
                await FacturXConformanceLevelValidator.Validate(
                    payload, includeErrorDetails, language, treatReportsAsErrors, cancellationToken);

            // Stop if parsing failed or if we are instructed to follow a fail-fast approach 
            if (doc == null || (!continueOnError && !conformanceResult.IsValid))
            {
                // When stopping early, FrenchSemanticResult carries a "skipped" failure for
                // diagnostics only. OverallResult is the conformance result alone, so the skip
                // marker never adds a failure to the overall outcome. A null document stops here
                // even when continueOnError is true.
                return new CombinedValidationResult
                {
                    ConformanceLevelResult = conformanceResult,
                    FrenchSemanticResult = FacturXValidationResult.FromFailure(
                        "DocumentNotValidated",
                        "French semantic validation (XP Z12-012) skipped due to conformance level validation failure"),
                    OverallResult = conformanceResult,
                    DetectedFormat = facturXFormat
                };
            }

            // Formats without Schematron rules are skipped as not applicable
            if (facturXFormat.HasValue && facturXFormat.Value.ToSchematronFormat() == SchematronFormat.None)
            {
                // French rules do not apply here, so that result is reported as valid and the
                // overall result equals the conformance result. When no format was detected, this
                // check does not apply and French validation still runs.
                var notApplicable = FacturXValidationResult.Valid();
                return new CombinedValidationResult
                {
                    ConformanceLevelResult = conformanceResult,
                    FrenchSemanticResult = notApplicable,
                    OverallResult = conformanceResult,
                    DetectedFormat = facturXFormat
                };
            }

            // Apply French semantic validation on the already-parsed document, passed as a stream
            using var memoryStream = new MemoryStream();
            // The French validator takes a stream, so the parsed document is written back out. The
            // position is rewound afterwards; otherwise the validator would start reading at the
            // end of the stream.
            doc.Save(memoryStream);
            memoryStream.Position = 0;

            var frenchSemanticResult = await FacturXFrenchSemanticValidator.Validate(
                memoryStream, includeErrorDetails, language, treatReportsAsErrors, cancellationToken);

            // The overall result holds the failures of both levels.
            var merged = FacturXValidationResult.Merge(conformanceResult, frenchSemanticResult);

            return new CombinedValidationResult
            {
                ConformanceLevelResult = conformanceResult,
                FrenchSemanticResult = frenchSemanticResult,
                OverallResult = merged,
                DetectedFormat = facturXFormat
            };
        }
    }
}

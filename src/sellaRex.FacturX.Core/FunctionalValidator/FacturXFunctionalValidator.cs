using System.IO;
using System.Threading;
using System.Threading.Tasks;
using sellaRex.FacturX.Core.Validator;

namespace sellaRex.FacturX.Core.FunctionalValidator
{
    /// <summary>
    /// Validates FacturX payloads against the conformance level and French semantic Schematron rules.
    /// </summary>
    internal sealed class FacturXFunctionalValidator : IFacturXFunctionalValidator
    {
        /// <summary>
        /// Returns the Schematron schema version of the conformance level rules (EN16931). Useful for logging or diagnostics.
        /// </summary>
        public string SchematronVersion => FacturXCombinedValidator.ConformanceLevelSchematronVersion;

        /// <summary>
        /// Returns the Schematron schema version of the semantic validation rules (XP Z12-012). Useful for logging or diagnostics.
        /// </summary>
        public string FrenchSemanticSchematronVersion => FacturXCombinedValidator.FrenchSemanticSchematronVersion;

        /// <summary>
        /// Returns the Schematron schema version of the Extended-CTC-FR rules. Useful for logging or diagnostics.
        /// </summary>
        public string CtcFrSchematronVersion => CommonValidationHelpers.GetSchematronVersion(SchematronFormat.ExtendedCtcFr);

        /// <inheritdoc cref="ValidateFacturXData(Stream, bool, FacturXValidationErrors.Language, bool, bool, CancellationToken)"/>
        public async Task<FacturXValidationResult> ValidateFacturXData(Stream payload, bool includeErrorDetails = false, FacturXValidationErrors.Language language = FacturXValidationErrors.Language.EN, CancellationToken cancellationToken = default)
        {
            // The true here is continueOnError. By default, validation collects errors from every
            // validator instead of stopping at the first conformance level failure.
            return await ValidateFacturXData(payload, includeErrorDetails, language, true, cancellationToken);
        }

        /// <inheritdoc cref="ValidateFacturXData(Stream, bool, FacturXValidationErrors.Language, bool, bool, CancellationToken)"/>
        public async Task<FacturXValidationResult> ValidateFacturXData(
            Stream payload,
            bool includeErrorDetails,
            FacturXValidationErrors.Language language,
            bool continueOnError,
            CancellationToken cancellationToken = default)
        {
            // This overload always treats Schematron report hits as errors.
            return await ValidateFacturXData(
                payload, includeErrorDetails, language, continueOnError, true, cancellationToken);
        }

        /// <summary>
        /// Validates the payload against the conformance level rules, then against the French semantic
        /// rules when applicable, and returns the merged result.
        /// </summary>
        /// <param name="payload">Stream containing the FacturX document.</param>
        /// <param name="includeErrorDetails">Whether to include detailed validation error messages.</param>
        /// <param name="language">Language for validation error messages (EN or FR).</param>
        /// <param name="continueOnError">
        /// When true, validation will continue even if early validators fail, allowing collection of all validation errors.
        /// When false, validation stops at the first conformance level failure.
        /// </param>
        /// <param name="treatReportsAsErrors">
        /// When true, Schematron &lt;report&gt; element hits are validation errors. When false, they
        /// are logged as warnings.
        /// </param>
        /// <param name="cancellationToken">Cancellation token for async operations.</param>
        /// <returns>Validation result with combined errors from all applicable validators if validation fails.</returns>
        public async Task<FacturXValidationResult> ValidateFacturXData(
            Stream payload,
            bool includeErrorDetails,
            FacturXValidationErrors.Language language,
            bool continueOnError,
            bool treatReportsAsErrors,
            CancellationToken cancellationToken = default)
        {
            // All checks run in FacturXCombinedValidator. Only its overall result is kept, and the
            // results of the individual validators are dropped here. To expose the detected format
            // or per-validator outcomes, call FacturXCombinedValidator directly.
            var combined = await FacturXCombinedValidator.Validate(payload, includeErrorDetails, language,
                continueOnError, treatReportsAsErrors, cancellationToken);
            return combined.OverallResult;
        }
    }
}

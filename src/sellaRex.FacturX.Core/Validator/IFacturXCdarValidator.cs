using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace sellaRex.FacturX.Core.Validator
{
    /// <summary>
    /// Kept apart from the invoice validators; IsCdarDocument can tell which kind a payload is
    /// before choosing.
    /// </summary>
    public interface IFacturXCdarValidator
    {
        /// <summary>
        /// Validates a CDAR (UN/CEFACT Cross Industry Disclosure Message D.22B) payload against the French
        /// NF XP P 12-012 CTC schematron rules (BR-FR-... + BR-DEV-13 / BR-DEV-14).
        /// </summary>
        /// <param name="cdarPayload">The CDAR XML stream to validate.</param>
        /// <param name="includeErrorDetails">Customize details of the error (target) for further investigation.</param>
        /// <param name="language">Language used for help and error texts.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<FacturXValidationResult> ValidateFacturXCdar(Stream cdarPayload,
            bool includeErrorDetails = false,
            FacturXValidationErrors.Language language = FacturXValidationErrors.Language.EN,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Adds treatReportsAsErrors, with no defaults for the other flags; the shorter overload
        /// leaves report handling to the implementation.
        /// </summary>
        Task<FacturXValidationResult> ValidateFacturXCdar(Stream cdarPayload,
            bool includeErrorDetails,
            FacturXValidationErrors.Language language,
            bool treatReportsAsErrors,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Validates a CDAR payload and returns both the English (EN) and French (FR) reading of the
        /// schematron results.
        /// </summary>
        Task<FacturXValidationMultilingualResult> ValidateFacturXCdarMultilingual(Stream cdarPayload,
            bool includeErrorDetails = false,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Multilingual form with treatReportsAsErrors; it takes no language because both EN and FR
        /// readings are returned.
        /// </summary>
        Task<FacturXValidationMultilingualResult> ValidateFacturXCdarMultilingual(Stream cdarPayload,
            bool includeErrorDetails,
            bool treatReportsAsErrors,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the version of the CDAR schematron (NF XP P 12-012) file used for validation.
        /// </summary>
        string CdarSchematronVersion { get; }

        /// <summary>
        /// Detects whether a loaded XML payload is a CDAR document (UN/CEFACT Cross
        /// Industry Disclosure D.22B) rather than an invoice CII.
        /// </summary>
        bool IsCdarDocument(Stream xmlPayload);
    }
}

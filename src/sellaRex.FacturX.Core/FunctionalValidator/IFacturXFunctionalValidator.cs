using System.IO;
using System.Threading;
using System.Threading.Tasks;
using sellaRex.FacturX.Core.Validator;

namespace sellaRex.FacturX.Core.FunctionalValidator
{
    public interface IFacturXFunctionalValidator
    {
        /// <summary>
        ///  Ensure compliance with DGFIP Rules #1 to #7 before processing to the integration test in UAT and MIP.
        ///  However, the responsibility remains on the senders to conduct either a structured control or a visual and
        ///  informal check of what has been sent to ensure their compliance.
        /// </summary>
        /// <param name="includeErrorDetails">Customize details of the error (target) for further investigation</param>
        Task<FacturXValidationResult> ValidateFacturXData(Stream payload,
            bool includeErrorDetails = false,
            FacturXValidationErrors.Language language = FacturXValidationErrors.Language.EN,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Adds continueOnError; with no defaults here, a call passing only a stream resolves to
        /// the first overload.
        /// </summary>
        Task<FacturXValidationResult> ValidateFacturXData(Stream payload,
            bool includeErrorDetails,
            FacturXValidationErrors.Language language,
            bool continueOnError,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Adds treatReportsAsErrors; the shorter overloads take no such flag, so their handling of
        /// reports rests on the implementation.
        /// </summary>
        Task<FacturXValidationResult> ValidateFacturXData(Stream payload,
            bool includeErrorDetails,
            FacturXValidationErrors.Language language,
            bool continueOnError,
            bool treatReportsAsErrors,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Version of the main schematron, kept separate from the French semantic and CTC-FR
        /// versions below.
        /// </summary>
        string SchematronVersion { get; }

        string FrenchSemanticSchematronVersion { get; }

        /// <summary>
        /// Gets the version of the CTC-FR Schematron (NF XP P 12-012) file used for validation.
        /// </summary>
        string CtcFrSchematronVersion { get; }
    }
}

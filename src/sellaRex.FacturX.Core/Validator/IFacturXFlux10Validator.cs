namespace sellaRex.FacturX.Core.Validator
{
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Describe the feature to validate a Flux 1.0 payload (with requirement, business and co-validation rules).
    /// </summary>
    public interface IFacturXFlux10Validator
    {
        /// <summary>
        /// Validate a Flux 1.0 payload
        /// </summary>
        /// <param name="flux10Payload">The Flux 1.0 XML document payload</param>
        /// <param name="includeErrorDetails">Whether the validation result includes the invoice data in the validation errors.
        /// Must be used for debugging purposes. In a Production environment, a security development should check that the business errors do not
        /// include any PII (or private) data.</param>
        /// <param name="language">The desired language for business error messages, *if possible*</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>A flattened validation result of the Flux 1.0 validation</returns>
        Task<FacturXValidationResult> ValidateFacturXFlux10(Stream flux10Payload,
                                                             bool includeErrorDetails = false,
                                                             FacturXValidationErrors.Language language = FacturXValidationErrors.Language.EN,
                                                             CancellationToken cancellationToken = default);

        /// <summary>
        /// Validate a Flux 1.0 payload
        /// </summary>
        /// <param name="flux10Payload">The Flux 1.0 XML document payload</param>
        /// <param name="includeErrorDetails">Whether the validation result includes the invoice data in the validation errors.
        /// Must be used for debugging purposes. In a Production environment, a security development should check that the business errors do not
        /// include any PII (or private) data.</param>
        /// <param name="language">The desired language for business error messages, *if possible*</param>
        /// <param name="treatReportsAsErrors">By default, BR-ERR-xxx (Error Reports) are informational validations</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>A flattened validation result of the Flux 1.0 validation</returns>
        Task<FacturXValidationResult> ValidateFacturXFlux10(Stream flux10Payload,
                                                             bool includeErrorDetails,
                                                             FacturXValidationErrors.Language language,
                                                             bool treatReportsAsErrors,
                                                             CancellationToken cancellationToken = default);

        /// <summary>
        /// Validate a Flux 1.0 payload with multilingual support
        /// </summary>
        /// <param name="flux10Payload">The Flux 1.0 XML document payload</param>
        /// <param name="includeErrorDetails">Whether the validation result includes the invoice data in the validation errors.
        /// Must be used for debugging purposes. In a Production environment, a security development should check that the business errors do not
        /// include any PII (or private) data.</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>A multilingual validation result containing all supported languages</returns>
        Task<FacturXValidationMultilingualResult> ValidateFacturXFlux10Multilingual(Stream flux10Payload,
                                                             bool includeErrorDetails = false,
                                                             CancellationToken cancellationToken = default);

        /// <summary>
        /// Validate a Flux 1.0 payload with multilingual support
        /// </summary>
        /// <param name="flux10Payload">The Flux 1.0 XML document payload</param>
        /// <param name="includeErrorDetails">Whether the validation result includes the invoice data in the validation errors.
        /// Must be used for debugging purposes. In a Production environment, a security development should check that the business errors do not
        /// include any PII (or private) data.</param>
        /// <param name="treatReportsAsErrors">By default, BR-ERR-xxx (Error Reports) are informational validations</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>A multilingual validation result containing all supported languages</returns>
        Task<FacturXValidationMultilingualResult> ValidateFacturXFlux10Multilingual(Stream flux10Payload,
                                                             bool includeErrorDetails,
                                                             bool treatReportsAsErrors,
                                                             CancellationToken cancellationToken = default);

        /// <summary>
        /// The Flux 1.0 Schematron Version
        /// </summary>
        string Flux10SchematronVersion { get; }

        /// <summary>
        /// Determines if the provided XML payload is a Flux 1.0 document
        /// </summary>
        /// <param name="xmlPayload">The XML payload stream</param>
        /// <returns>True if the XML is a Flux 1.0 document</returns>
        bool IsFlux10Document(Stream xmlPayload);
    }
}

namespace sellaRex.FacturX.Core.Validator
{
    using System;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Describe the feature to validate a Factur-X with complete CII payload (with requirement, business and co-validation rules).
    /// </summary>
    public interface IFacturXCiiCompleteValidator
    {
        /// <summary>
        /// Validate a Factur-X payload, in Generic format
        /// </summary>
        /// <param name="ciiPayload">The CII document payload of the Factur-X invoice</param>
        /// <param name="pdfValidationFailures">The PDF validation failures for the Factur-X invoice PDF</param>
        /// <param name="sellerAddressinglineValidator">The Seller's Peppol Addressing Line validator function (callback)</param>
        /// <param name="buyerAddressinglineValidator">The Buyer's Peppol Addressing Line validator function (callback)</param>
        /// <param name="includeErrorDetails">Whether the validation result includes the invoice data in the validation errors (the BusinessTerm's value).
        /// Must be used for debugging purposes. In a Production environment, a security development should check that the business errors does not
        /// include any PII (or private) data.</param>
        /// <param name="language">The desired language for business error messages, *if possible*</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>A flattened validation result of the Factur-X Data Validation &amp; Business Rule Validation</returns>
        Task<FacturXValidationResult> ValidateFacturXCii(Stream ciiPayload,
                                                         FacturXValidationFailure[] pdfValidationFailures,
                                                         Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXSellerValidationResult>> sellerAddressinglineValidator,
                                                         Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXBuyerValidationResult>> buyerAddressinglineValidator,
                                                         bool includeErrorDetails = false,
                                                         FacturXValidationErrors.Language language = FacturXValidationErrors.Language.EN,
                                                         CancellationToken cancellationToken = default);

        /// <summary>
        /// Validate a Factur-X payload, in Generic format
        /// </summary>
        /// <param name="ciiPayload">The CII document payload of the Factur-X invoice</param>
        /// <param name="pdfValidationFailures">The PDF validation failures for the Factur-X invoice PDF</param>
        /// <param name="sellerAddressinglineValidator">The Seller's Peppol Addressing Line validator function (callback)</param>
        /// <param name="buyerAddressinglineValidator">The Buyer's Peppol Addressing Line validator function (callback)</param>
        /// <param name="includeErrorDetails">Whether the validation result includes the invoice data in the validation errors (the BusinessTerm's value).
        /// Must be used for debugging purposes. In a Production environment, a security development should check that the business errors does not
        /// include any PII (or private) data.</param>
        /// <param name="language">The desired language for business error messages, *if possible*</param>
        /// <param name="treatReportsAsErrors">By default, BR-ERR-xxx (Error Reports) are informational validations</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>A flattened validation result of the Factur-X Data Validation &amp; Business Rule Validation</returns>
        Task<FacturXValidationResult> ValidateFacturXCii(Stream ciiPayload,
                                                         FacturXValidationFailure[] pdfValidationFailures,
                                                         Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXSellerValidationResult>> sellerAddressinglineValidator,
                                                         Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXBuyerValidationResult>> buyerAddressinglineValidator,
                                                         bool includeErrorDetails,
                                                         FacturXValidationErrors.Language language,
                                                         bool treatReportsAsErrors,
                                                         CancellationToken cancellationToken = default);

        /// <summary>
        /// Validate a Factur-X payload, in Generic format, with multilingual support
        /// </summary>
        /// <param name="ciiPayload">The CII document payload of the Factur-X invoice</param>
        /// <param name="pdfValidationFailures">The PDF validation failures for the Factur-X invoice PDF</param>
        /// <param name="sellerAddressinglineValidator">The Seller's Peppol Addressing Line validator function (callback)</param>
        /// <param name="buyerAddressinglineValidator">The Buyer's Peppol Addressing Line validator function (callback)</param>
        /// <param name="includeErrorDetails">Whether the validation result includes the invoice data in the validation errors</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>A multilingual validation result containing all supported languages</returns>
        Task<FacturXValidationMultilingualResult> ValidateFacturXCiiMultilingual(Stream ciiPayload,
                                                         FacturXValidationFailure[] pdfValidationFailures,
                                                         Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXSellerValidationResult>> sellerAddressinglineValidator = null,
                                                         Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXBuyerValidationResult>> buyerAddressinglineValidator = null,
                                                         bool includeErrorDetails = false,
                                                         CancellationToken cancellationToken = default);

        /// <summary>
        /// Validate a Factur-X payload, in Generic format, with multilingual support
        /// </summary>
        /// <param name="ciiPayload">The CII document payload of the Factur-X invoice</param>
        /// <param name="pdfValidationFailures">The PDF validation failures for the Factur-X invoice PDF</param>
        /// <param name="sellerAddressinglineValidator">The Seller's Peppol Addressing Line validator function (callback)</param>
        /// <param name="buyerAddressinglineValidator">The Buyer's Peppol Addressing Line validator function (callback)</param>
        /// <param name="includeErrorDetails">Whether the validation result includes the invoice data in the validation errors</param>
        /// <param name="treatReportsAsErrors">By default, BR-ERR-xxx (Error Reports) are informational validations</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>A multilingual validation result containing all supported languages</returns>
        Task<FacturXValidationMultilingualResult> ValidateFacturXCiiMultilingual(Stream ciiPayload,
                                                         FacturXValidationFailure[] pdfValidationFailures,
                                                         Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXSellerValidationResult>> sellerAddressinglineValidator,
                                                         Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXBuyerValidationResult>> buyerAddressinglineValidator,
                                                         bool includeErrorDetails,
                                                         bool treatReportsAsErrors,
                                                         CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// The D22B Factur-X CII related Processing Instruction
    /// </summary>
    public enum ProcessingInstruction
    {
        /// <summary>
        /// uninitialized or unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Business-to-Business transaction
        /// </summary>
        B2B = 1,
        /// <summary>
        /// Business-to-Consumer transaction
        /// </summary>
        B2C = 2,
        /// <summary>
        /// Business-to-Business International transaction
        /// </summary>
        B2BINT = 3,
        /// <summary>
        /// Invoices that do not have a Peppol Addressing Line assigned
        /// </summary>
        OUTOFSCOPE = 4,
        /// <summary>
        /// Invoices that are for archiving purposes only
        /// </summary>
        ARCHIVEONLY = 5
    }
}

namespace sellaRex.FacturX.Core.Validator
{
    using System;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Describe the feature to validate a Factur-X or Chorus Pro payload (with requirement, business and co-validation rules).
    /// </summary>
    public interface IFacturXValidator
    {
        /// <summary>
        /// Validate a Factur-X or Chorus Pro payload
        /// </summary>
        /// <param name="payload">The payload of the Factur-X or Chorus Pro invoice/creditnote</param>
        /// <param name="language">The desired language for *most* validation errors</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>A flattened validation result of the Factur-X Data Validation</returns>
        Task<FacturXValidationResult> ValidateFacturXData(Stream payload, FacturXValidationErrors.Language language = FacturXValidationErrors.Language.EN, CancellationToken cancellationToken = default);

        /// <summary>
        /// Validate a Factur-X or Chorus Pro payload
        /// </summary>
        /// <param name="payload">The payload of the Factur-X or Chorus Pro invoice/creditnote</param>
        /// <param name="sellerAddressinglineValidator">The Seller's Peppol Addressing Line validator function (callback)</param>
        /// <param name="buyerAddressinglineValidator">The Buyer's Peppol Addressing Line validator function (callback)</param>
        /// <param name="language">The desired language for *most* validation errors</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>A flattened validation result of the Factur-X Data Validation &amp; Business Rule Validation</returns>
        Task<FacturXValidationResult> ValidateFacturXData(Stream payload,
                                                          Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXSellerValidationResult>> sellerAddressinglineValidator,
                                                          Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXBuyerValidationResult>> buyerAddressinglineValidator,
                                                          FacturXValidationErrors.Language language = FacturXValidationErrors.Language.EN,
                                                          CancellationToken cancellationToken = default);

        /// <summary>
        /// Validate a Factur-X or Chorus Pro payload, returning multilingual error messages
        /// </summary>
        /// <param name="payload">The payload of the Factur-X or Chorus Pro invoice/creditnote</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>A multilingual validation result containing all supported languages</returns>
        Task<FacturXValidationMultilingualResult> ValidateFacturXDataMultilingual(Stream payload, CancellationToken cancellationToken = default);

        /// <summary>
        /// The XSD Version used for schema validation
        /// </summary>
        string XsdVersion { get; }
    }

    /// <summary>
    /// The currently supported schema validation formats
    /// </summary>
    internal enum SchemaValidationFormat
    {
        /// <summary>
        /// Zero is the value that default(SchemaValidationFormat) and any unassigned field of this
        /// type hold, so an unset format always reads as None.
        /// </summary>
        None = 0,
        /// <summary>
        /// Every member has an explicit number, so adding or reordering members leaves the existing
        /// values unchanged; a stored or cast integer keeps naming the same format only as long as
        /// these numbers are never reused.
        /// </summary>
        D22B = 1,
        Basic = 2,
        BasicWL = 3,
        En16931 = 4,
        Extended = 5,
        ExtendedCtcFr = 6,
        F1_FULL_CII_D22B = 7,
        CDAR = 8,
        /// <summary>
        /// Flux10 is the highest value here. Casting an integer outside 0 to 9 to this type still
        /// succeeds and yields a value that matches none of these members, with no exception.
        /// </summary>
        Flux10 = 9
    }
}

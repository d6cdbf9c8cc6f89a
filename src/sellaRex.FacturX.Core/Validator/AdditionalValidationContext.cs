using sellaRex.FacturX.Core.D22B;

using System;
using System.Threading;
using System.Threading.Tasks;

namespace sellaRex.FacturX.Core.Validator;

/// <summary>
/// Context used to validate a FacturX data (additional validations)
/// </summary>
public class AdditionalValidationContext
{
    /// <summary>
    /// The invoice model is held by reference, so changes made to it after construction are seen by
    /// later checks.
    /// </summary>
    public CrossIndustryInvoiceType Model { get; }

    /// <summary>
    /// Seller and buyer lines use separate callbacks because each returns its own result type.
    /// </summary>
    public Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXSellerValidationResult>>
        SellerAddressinglineValidator { get; }

    public Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXBuyerValidationResult>>
        BuyerAddressinglineValidator { get; }

    /// <summary>
    /// Selects the message language; it is EN when the constructor argument is omitted.
    /// </summary>
    public FacturXValidationErrors.Language Language { get; }

    /// <param name="model">Invoice data to validate</param>
    /// <param name="sellerAddressinglineValidator">Function to validate a Seller Addressing line</param>
    /// <param name="buyerAddressinglineValidator">Function to validate a Buyer Addressing line</param>
    /// <param name="language">Language of the validation messages</param>
    public AdditionalValidationContext(
        CrossIndustryInvoiceType model,
        Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXSellerValidationResult>>
            sellerAddressinglineValidator,
        Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXBuyerValidationResult>>
            buyerAddressinglineValidator,
        FacturXValidationErrors.Language language = FacturXValidationErrors.Language.EN)
    {
        // Arguments are stored as given, without null checks, so a null model or validator is not
        // rejected here.
        Model = model;
        SellerAddressinglineValidator = sellerAddressinglineValidator;
        BuyerAddressinglineValidator = buyerAddressinglineValidator;
        Language = language;
    }
}

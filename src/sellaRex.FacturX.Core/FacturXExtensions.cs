/*
 * Adds a ParseFormat extension that reads the guideline identifier of an already deserialized
 * invoice and maps it to a FacturXFormat. It uses the same identifier constants that
 * FacturXHelpers.EnsureValidFacturXFormat uses for raw XML, so the two switches must list the same
 * cases.
 */
using System;
using sellaRex.FacturX.Core.D22B;

namespace sellaRex.FacturX.Core;

public static class FacturXExtensions
{
    #region CrossIndustryInvoice
    /// <summary>
    /// From a CrossIndustryInvoice instance, get the FacturXFormat value held by the invoice
    /// </summary>
    public static FacturXFormat ParseFormat(this CrossIndustryInvoiceType root)
    {
        // Only a null parameter array is checked. An empty array makes the [0] index below throw
        // IndexOutOfRangeException, and when there are several entries only the first is read. The
        // identifier must match a constant exactly and case-sensitively, or
        // InvalidOperationException is thrown quoting it.
        if(root.ExchangedDocumentContext.GuidelineSpecifiedDocumentContextParameter == null) { throw new ArgumentNullException(nameof(root), "GuidelineSpecifiedDocumentContextParameter is null"); }
            
        return root.ExchangedDocumentContext.GuidelineSpecifiedDocumentContextParameter[0].ID.Value switch
        {
            FacturXHelpers.BasicIdentifier => FacturXFormat.Basic,
            FacturXHelpers.BasicWLIdentifier => FacturXFormat.BasicWL,
            FacturXHelpers.EN16931Identifier => FacturXFormat.EN16931,
            FacturXHelpers.ExtendedIdentifier => FacturXFormat.Extended,
            FacturXHelpers.F1FullCiiD22bIdentifier => FacturXFormat.F1_FULL_CII_D22B,
            FacturXHelpers.ExtendedCtcFrIdentifier => FacturXFormat.ExtendedCtcFr,
            _ => throw new InvalidOperationException(
                $"Cannot handle a FacturX format having type Id '{root.ExchangedDocumentContext.GuidelineSpecifiedDocumentContextParameter[0].ID.Value}'")
        };
    }
    #endregion CrossIndustryInvoice
}

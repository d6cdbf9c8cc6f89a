namespace sellaRex.FacturX.Core.CIIExtensions
{
    /// <summary>
    /// DGFIP - BAR FLOW
    /// NF XP P 12-012 extension to EN16931
    /// Different invoice types are handled, it can be:
    /// invoice (380), credit note (381), invoice information (751), prepayment invoice (386), factored invoice (393), self-billed invoice (389)
    /// corrective invoice (384), self-billed credit note (261), global discounts (262).
    /// </summary>
    public enum InvoiceTypeCode
    {
        ///<summary>Self Billed Credit note (261) indicates that the sender of the invoice will issue a credit note.</summary>
        SelfBilledCreditNote=261,
        ///<summary>Global Discounts (262) indicates that the Invoice corresponds to discounts given to a Buyer to take into account several other commercial Invoice.</summary>
        GlobalDiscounts=262,
        ///<summary>Commercial invoice (380) indicates that the amount indicated on the Invoice must be paid.</summary>
        CommercialInvoice=380,
        ///<summary>Credit note (381) indicates that the amount indicated on the Invoice must be credited to the Buyer.</summary>
        CreditNote= 381,
        ///<summary>Corrected Invoice (384) indicates that a commercial Invoices has been corrected.</summary>
        CorrectedInvoice=384,
        ///<summary>Prepayment Invoice (386) indicates that the amount of the Invoice has been or will be paid by the Buyer but not by the Seller.</summary>
        PrepaymentInvoice=386,
        ///<summary>Self billed Invoice (389) indicates that the Buyer will issue the Invoice on behalf of and in the name of the Seller.</summary>
        SelfBilledInvoice=389,
        ///<summary>Factored Invoice (393) indicates that the amount indicated on the Invoice must be paid to the Factor and not to the Seller.</summary>
        FactoredInvoice=393,
        ///<summary>Invoice information for accounting purposes (751) indicates that the Invoice is only sent for accounting purpose.</summary>
        InvoiceInformationForAccountingPurposes=751

    }
}

/*
 * Extension methods on a parsed CrossIndustryInvoiceType, each following one path to a sub-node
 * and wrapping that node in a read-only view whose constructor does the extraction. Each method
 * checks its whole path with null-conditional access, so a null invoice and a missing intermediate
 * node fail in the same way, with an ArgumentNullException. No result is cached: every call builds
 * a new wrapper and parses the node again.
 */
namespace sellaRex.FacturX.Core.CIIExtensions
{
    using System;

    using sellaRex.FacturX.Core.D22B;

    /// <summary>
    /// Class CIIExtensionMethods.
    /// </summary>
    public static class CIIExtensionMethods
    {
        /// <summary>
        /// Gets the seller.
        /// </summary>
        /// <param name="cii">The cii.</param>
        /// <returns>CIISeller.</returns>
        public static CIISeller GetSeller(this CrossIndustryInvoiceType cii)
        {
            // A null cii, a missing transaction or a missing agreement all make this chain null.
            if (cii?.SupplyChainTradeTransaction?.ApplicableHeaderTradeAgreement?.SellerTradeParty == null)
            {
                // The parameter name is always cii, even when only a child node is absent; the
                // message names the missing node.
                throw new ArgumentNullException(nameof(cii), "SellerTradeParty is null");
            }

            // CIISeller throws ArgumentException when it finds no identifier in the SIREN,
            // allowed-scheme or SIRET lookups.
            return new CIISeller(cii.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty);
        }

        /// <summary>
        /// Gets the buyer.
        /// </summary>
        /// <param name="cii">The cii.</param>
        /// <returns>CIIBuyer.</returns>
        public static CIIBuyer GetBuyer(this CrossIndustryInvoiceType cii)
        {
            if (cii?.SupplyChainTradeTransaction?.ApplicableHeaderTradeAgreement?.BuyerTradeParty == null)
            {
                throw new ArgumentNullException(nameof(cii), "BuyerTradeParty is null");
            }

            // Unlike the seller, CIIBuyer sets Identifier to an empty string when no identifier is
            // found.
            return new CIIBuyer(cii.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty);
        }

        /// <summary>
        /// Gets the header.
        /// </summary>
        /// <param name="cii">The cii.</param>
        /// <returns>CIIHeader.</returns>
        public static CIIHeader GetHeader(this CrossIndustryInvoiceType cii)
        {
            if (cii?.ExchangedDocument == null)
            {
                throw new ArgumentNullException(nameof(cii), "ExchangedDocument is null");
            }

            // The header constructor uses ParseExact and int.Parse, so a malformed issue date or
            // type code throws FormatException here.
            return new CIIHeader(cii.ExchangedDocument);
        }

        /// <summary>
        /// Gets the trade settlement.
        /// </summary>
        /// <param name="cii">The cii.</param>
        /// <returns>CIITradeSettlement.</returns>
        public static CIITradeSettlement GetTradeSettlement(this CrossIndustryInvoiceType cii)
        {
            if (cii?.SupplyChainTradeTransaction?.ApplicableHeaderTradeSettlement == null)
            {
                throw new ArgumentNullException(nameof(cii), "ApplicableHeaderTradeSettlement is null");
            }

            // The settlement constructor uses First on the basis and payable totals, which throws
            // InvalidOperationException when no amount has the invoice currency or a blank
            // currency.
            return new CIITradeSettlement(cii.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement);
        }

        /// <summary>
        /// Gets the context.
        /// </summary>
        /// <param name="cii">The cii.</param>
        /// <returns>CIIContext.</returns>
        public static CIIContext GetContext(this CrossIndustryInvoiceType cii)
        {
            if (cii?.ExchangedDocumentContext == null)
            {
                throw new ArgumentNullException(nameof(cii), "ExchangedDocumentContext is null");
            }

            // An unknown or empty process ID yields a null BusinessProcessType rather than an
            // exception.
            return new CIIContext(cii.ExchangedDocumentContext);
        }

        /// <summary>
        /// Gets the delivery.
        /// </summary>
        /// <param name="cii">The cii.</param>
        /// <returns>CIIDelivery.</returns>
        public static CIIDelivery GetDelivery(this CrossIndustryInvoiceType cii)
        {
            if (cii?.SupplyChainTradeTransaction?.ApplicableHeaderTradeDelivery == null)
            {
                throw new ArgumentNullException(nameof(cii), "ApplicableHeaderTradeDelivery is null");
            }

            // DeliveryDate stays null when the event date is absent or not in yyyyMMdd form.
            return new CIIDelivery(cii.SupplyChainTradeTransaction.ApplicableHeaderTradeDelivery);
        }
    }
}

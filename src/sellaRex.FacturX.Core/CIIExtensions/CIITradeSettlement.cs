namespace sellaRex.FacturX.Core.CIIExtensions
{
    using System;
    using System.Globalization;
    using System.Linq;

    using sellaRex.FacturX.Core.D22B;

    /// <summary>
    /// Class CIITradeSettlement.
    /// </summary>
    public class CIITradeSettlement
    {
        /// <summary>
        /// Gets or sets the due date.
        /// </summary>
        /// <value>The due date.</value>
        public DateTime? DueDate { get; private set; }

        /// <summary>
        /// Gets or sets the invoice currency.
        /// </summary>
        /// <value>The invoice currency.</value>
        public string InvoiceCurrency { get; private set; }

        /// <summary>
        /// Gets or sets the total.
        /// </summary>
        /// <value>The total.</value>
        public decimal? TaxTotalAmount { get; private set; }

        /// <summary>
        /// Gets or sets the sub total.
        /// </summary>
        /// <value>The sub total.</value>
        public decimal TaxBasisTotalAmount { get; private set; }

        /// <summary>
        /// Gets or sets the total prepaid amount.
        /// </summary>
        /// <value>The total prepaid amount.</value>
        public decimal? TotalPrepaidAmount { get; private set; }

        /// <summary>
        /// Gets or sets the reste à payer, hors TVA payable.
        /// </summary>
        /// <value>The reste à payer, hors TVA payable.</value>
        public decimal DuePayableAmount { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CIITradeSettlement"/> class.
        /// </summary>
        /// <param name="node">The node.</param>
        internal CIITradeSettlement(HeaderTradeSettlementType node)
        {
            // Only the first payment terms entry is read. No terms, no due date or text not in
            // yyyyMMdd form gives null. The pattern variable is assigned only when the first test
            // fails.
            DueDate = node.SpecifiedTradePaymentTerms?.FirstOrDefault()?.DueDateDateTime?.Item is not DateTimeTypeDateTimeString dueDateAsString
                || !DateTime.TryParseExact(
                    dueDateAsString.Value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date)
                ? null : date;

            // The invoice currency is required; every amount lookup below compares against it.
            InvoiceCurrency = node.InvoiceCurrencyCode.Value.ToString();
            // Only an exact currency match counts here, with no blank-currency fallback. A missing
            // total gives zero, not null.
            TaxTotalAmount = Array.Find(
                node.SpecifiedTradeSettlementHeaderMonetarySummation.TaxTotalAmount ?? Array.Empty<AmountType>(),
                x => x.currencyID == node.InvoiceCurrencyCode.Value.ToString())?.Value ?? decimal.Zero;
            // The first entry in the invoice currency or with a blank currency wins. First throws
            // when none exists, so this amount is required.
            TaxBasisTotalAmount = node.SpecifiedTradeSettlementHeaderMonetarySummation.TaxBasisTotalAmount
                .First(x => x.currencyID == node.InvoiceCurrencyCode.Value.ToString() || string.IsNullOrWhiteSpace(x.currencyID)).Value;
            // This uses the same matching rule as TaxBasisTotalAmount but falls back to zero when
            // absent.
            TotalPrepaidAmount = Array.Find(
                node.SpecifiedTradeSettlementHeaderMonetarySummation.TotalPrepaidAmount ?? Array.Empty<AmountType>(),
                x => x.currencyID == node.InvoiceCurrencyCode.Value.ToString() || string.IsNullOrWhiteSpace(x.currencyID))?.Value ?? decimal.Zero;
            // This amount is required: First throws when no entry matches the invoice currency or
            // has a blank one.
            DuePayableAmount = node.SpecifiedTradeSettlementHeaderMonetarySummation.DuePayableAmount
                .First(x => x.currencyID == node.InvoiceCurrencyCode.Value.ToString() || string.IsNullOrWhiteSpace(x.currencyID)).Value;
        }
    }
}

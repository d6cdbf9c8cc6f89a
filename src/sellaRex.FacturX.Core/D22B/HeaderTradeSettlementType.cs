/*
 * Settlement block for the whole invoice, holding the currency, the tax breakdown, the payment
 * terms and the monetary totals, written in that order. Tax and payment terms are arrays emitted
 * as repeated sibling elements, while the currency and the totals occur at most once each.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core.D22B
{
    /// <remarks/>
    [XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class HeaderTradeSettlementType
    {
        private CurrencyCodeType invoiceCurrencyCodeField;
        /// <summary>
        /// Each TradeTaxType becomes its own ApplicableTradeTax element, and
        /// LineTradeSettlementType reuses the same type for per-line tax.
        /// </summary>
        private TradeTaxType[] applicableTradeTaxField;
        private TradePaymentTermsType[] specifiedTradePaymentTermsField;
        /// <summary>
        /// The totals object is the last child, so it follows every tax and payment-term element in
        /// the output.
        /// </summary>
        private TradeSettlementHeaderMonetarySummationType specifiedTradeSettlementHeaderMonetarySummationField;

        /// <remarks/>
        public CurrencyCodeType InvoiceCurrencyCode
        {
            get => this.invoiceCurrencyCodeField;
            set => this.invoiceCurrencyCodeField = value;
        }

        /// <remarks/>
        [XmlElement("ApplicableTradeTax")]
        public TradeTaxType[] ApplicableTradeTax
        {
            get => this.applicableTradeTaxField;
            set => this.applicableTradeTaxField = value;
        }

        /// <remarks/>
        [XmlElement("SpecifiedTradePaymentTerms")]
        public TradePaymentTermsType[] SpecifiedTradePaymentTerms
        {
            get => this.specifiedTradePaymentTermsField;
            set => this.specifiedTradePaymentTermsField = value;
        }

        /// <remarks/>
        public TradeSettlementHeaderMonetarySummationType SpecifiedTradeSettlementHeaderMonetarySummation
        {
            get => this.specifiedTradeSettlementHeaderMonetarySummationField;
            set => this.specifiedTradeSettlementHeaderMonetarySummationField = value;
        }
    }
}

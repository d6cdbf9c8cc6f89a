/*
 * Settlement data for one line item: the taxes that apply to it, followed by the line's monetary
 * summary.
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
    public class LineTradeSettlementType
    {
        /// <summary>
        /// These are written as repeated ApplicableTradeTax siblings, with the same element name
        /// and type as in HeaderTradeSettlementType, and a null array writes none.
        /// </summary>
        private TradeTaxType[] applicableTradeTaxField;
        /// <summary>
        /// Declared after the tax array, so it is written after all the tax elements.
        /// </summary>
        private TradeSettlementLineMonetarySummationType specifiedTradeSettlementLineMonetarySummationField;

        /// <remarks/>
        [XmlElement("ApplicableTradeTax")]
        public TradeTaxType[] ApplicableTradeTax
        {
            get => this.applicableTradeTaxField;
            set => this.applicableTradeTaxField = value;
        }

        /// <remarks/>
        public TradeSettlementLineMonetarySummationType SpecifiedTradeSettlementLineMonetarySummation
        {
            get => this.specifiedTradeSettlementLineMonetarySummationField;
            set => this.specifiedTradeSettlementLineMonetarySummationField = value;
        }
    }
}

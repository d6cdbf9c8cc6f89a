/*
 * The trade transaction inside the invoice: all line items come first, then the header-level
 * agreement, delivery and settlement. Line items and header blocks are independent objects, and
 * nothing here computes header totals from the lines, so any consistency between them comes from
 * whoever fills them in.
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
    public class SupplyChainTradeTransactionType
    {
        /// <summary>
        /// Each entry becomes an IncludedSupplyChainTradeLineItem sibling placed before the header
        /// blocks; a null or empty array writes no line items.
        /// </summary>
        private SupplyChainTradeLineItemType[] includedSupplyChainTradeLineItemField;
        /// <summary>
        /// The three header blocks follow in agreement, delivery, settlement order.
        /// </summary>
        private HeaderTradeAgreementType applicableHeaderTradeAgreementField;
        private HeaderTradeDeliveryType applicableHeaderTradeDeliveryField;
        private HeaderTradeSettlementType applicableHeaderTradeSettlementField;

        /// <remarks/>
        [XmlElement("IncludedSupplyChainTradeLineItem")]
        public SupplyChainTradeLineItemType[] IncludedSupplyChainTradeLineItem
        {
            get => this.includedSupplyChainTradeLineItemField;
            set => this.includedSupplyChainTradeLineItemField = value;
        }

        /// <remarks/>
        public HeaderTradeAgreementType ApplicableHeaderTradeAgreement
        {
            get => this.applicableHeaderTradeAgreementField;
            set => this.applicableHeaderTradeAgreementField = value;
        }

        /// <remarks/>
        public HeaderTradeDeliveryType ApplicableHeaderTradeDelivery
        {
            get => this.applicableHeaderTradeDeliveryField;
            set => this.applicableHeaderTradeDeliveryField = value;
        }

        /// <remarks/>
        public HeaderTradeSettlementType ApplicableHeaderTradeSettlement
        {
            get => this.applicableHeaderTradeSettlementField;
            set => this.applicableHeaderTradeSettlementField = value;
        }
    }
}

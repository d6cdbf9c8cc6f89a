/*
 * One invoice line, built from five parts written in this order: line identifier, product, price
 * agreement, delivery quantity and settlement. SupplyChainTradeTransactionType holds any number of
 * these in its line-item array. A null part drops only its own element and leaves the others in
 * place.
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
    public class SupplyChainTradeLineItemType
    {
        /// <summary>
        /// The serializer takes the child order from declaration order, so reordering these
        /// properties changes the output.
        /// </summary>
        private DocumentLineDocumentType associatedDocumentLineDocumentField;
        private TradeProductType specifiedTradeProductField;
        /// <summary>
        /// A line's figures are spread across three children: the price sits in the agreement, the
        /// quantity in delivery, and tax and totals in settlement.
        /// </summary>
        private LineTradeAgreementType specifiedLineTradeAgreementField;
        private LineTradeDeliveryType specifiedLineTradeDeliveryField;
        private LineTradeSettlementType specifiedLineTradeSettlementField;

        /// <remarks/>
        public DocumentLineDocumentType AssociatedDocumentLineDocument
        {
            get => this.associatedDocumentLineDocumentField;
            set => this.associatedDocumentLineDocumentField = value;
        }

        /// <remarks/>
        public TradeProductType SpecifiedTradeProduct
        {
            get => this.specifiedTradeProductField;
            set => this.specifiedTradeProductField = value;
        }

        /// <remarks/>
        public LineTradeAgreementType SpecifiedLineTradeAgreement
        {
            get => this.specifiedLineTradeAgreementField;
            set => this.specifiedLineTradeAgreementField = value;
        }

        /// <remarks/>
        public LineTradeDeliveryType SpecifiedLineTradeDelivery
        {
            get => this.specifiedLineTradeDeliveryField;
            set => this.specifiedLineTradeDeliveryField = value;
        }

        /// <remarks/>
        public LineTradeSettlementType SpecifiedLineTradeSettlement
        {
            get => this.specifiedLineTradeSettlementField;
            set => this.specifiedLineTradeSettlementField = value;
        }
    }
}

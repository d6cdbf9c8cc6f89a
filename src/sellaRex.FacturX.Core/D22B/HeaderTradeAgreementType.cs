/*
 * Names the two parties of the invoice, seller before buyer. Both are TradePartyType, so the same
 * party structure serves either role.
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
    public class HeaderTradeAgreementType
    {
        /// <summary>
        /// Swapping these declarations would write the buyer first, because the serializer follows
        /// declaration order.
        /// </summary>
        private TradePartyType sellerTradePartyField;
        private TradePartyType buyerTradePartyField;

        /// <remarks/>
        public TradePartyType SellerTradeParty
        {
            get => this.sellerTradePartyField;
            set => this.sellerTradePartyField = value;
        }

        /// <remarks/>
        public TradePartyType BuyerTradeParty
        {
            get => this.buyerTradePartyField;
            set => this.buyerTradePartyField = value;
        }
    }
}

/*
 * Holds the header of an exchanged message for XmlSerializer: its ID, name and issue date-time,
 * the sender and issuer parties, and any number of recipient parties. Each property only passes
 * its backing field through, so values are written as set, with no checks.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core.CDAR
{
    /// <remarks/>
    [XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class ExchangedDocumentType
    {
        private IDType idField;
        private TextType nameField;
        /// <summary>
        /// A DateTimeType, whose Item carries the DateTimeString element together with its format.
        /// </summary>
        private DateTimeType issueDateTimeField;
        private TradePartyType senderTradePartyField;
        private TradePartyType issuerTradePartyField;
        /// <summary>
        /// Unlike sender and issuer, recipients repeat: XmlElement writes each one as its own
        /// RecipientTradeParty element with no wrapper, and a null array writes none.
        /// </summary>
        private TradePartyType[] recipientTradePartyField;

        /// <remarks/>
        public IDType ID
        {
            get => this.idField;
            set => this.idField = value;
        }

        /// <remarks/>
        public TextType Name
        {
            get => this.nameField;
            set => this.nameField = value;
        }

        /// <remarks/>
        public DateTimeType IssueDateTime
        {
            get => this.issueDateTimeField;
            set => this.issueDateTimeField = value;
        }

        /// <remarks/>
        public TradePartyType SenderTradeParty
        {
            get => this.senderTradePartyField;
            set => this.senderTradePartyField = value;
        }

        /// <remarks/>
        public TradePartyType IssuerTradeParty
        {
            get => this.issuerTradePartyField;
            set => this.issuerTradePartyField = value;
        }

        /// <remarks/>
        [XmlElement("RecipientTradeParty")]
        public TradePartyType[] RecipientTradeParty
        {
            get => this.recipientTradePartyField;
            set => this.recipientTradePartyField = value;
        }
    }
}

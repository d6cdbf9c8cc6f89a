using System;
using System.CodeDom.Compiler;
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
    [GeneratedCode("xsd", "4.8.9037.0")]
    public class TradePartyType
    {
        private IDType[] idField;
        private IDType[] globalIDField;
        private TextType nameField;
        private PartyRoleCodeType roleCodeField;
        private TradeContactType[] definedTradeContactField;
        private TradeAddressType postalTradeAddressField;
        private UniversalCommunicationType uRIUniversalCommunicationField;

        /// <remarks/>
        [XmlElement("ID")]
        public IDType[] ID
        {
            get => this.idField;
            set => this.idField = value;
        }

        /// <remarks/>
        [XmlElement("GlobalID")]
        public IDType[] GlobalID
        {
            get => this.globalIDField;
            set => this.globalIDField = value;
        }

        /// <remarks/>
        public TextType Name
        {
            get => this.nameField;
            set => this.nameField = value;
        }

        /// <remarks/>
        public PartyRoleCodeType RoleCode
        {
            get => this.roleCodeField;
            set => this.roleCodeField = value;
        }

        /// <remarks/>
        [XmlElement("DefinedTradeContact")]
        public TradeContactType[] DefinedTradeContact
        {
            get => this.definedTradeContactField;
            set => this.definedTradeContactField = value;
        }

        /// <remarks/>
        public TradeAddressType PostalTradeAddress
        {
            get => this.postalTradeAddressField;
            set => this.postalTradeAddressField = value;
        }

        /// <remarks/>
        public UniversalCommunicationType URIUniversalCommunication
        {
            get => this.uRIUniversalCommunicationField;
            set => this.uRIUniversalCommunicationField = value;
        }
    }
}

/*
 * Describes a seller or buyer for HeaderTradeAgreementType. Identifiers, global identifiers,
 * communication entries and tax registrations are arrays written as repeated siblings, while the
 * name, legal organization and postal address occur at most once each. Children come out in
 * declaration order: IDs, global IDs, name, legal organization, address, communication, then tax
 * registrations.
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
    public class TradePartyType
    {
        /// <summary>
        /// ID and GlobalID both hold IDType items but are written under different element names, so
        /// an identifier's element name depends on which array it is placed in.
        /// </summary>
        private IDType[] idField;
        private IDType[] globalIDField;
        private TextType nameField;
        private LegalOrganizationType specifiedLegalOrganizationField;
        private TradeAddressType postalTradeAddressField;
        /// <summary>
        /// Each UniversalCommunicationType item is written as a URIUniversalCommunication element,
        /// and a null array writes none.
        /// </summary>
        private UniversalCommunicationType[] uRIUniversalCommunicationField;
        /// <summary>
        /// Tax registrations come last, after the postal address and the communication entries.
        /// </summary>
        private TaxRegistrationType[] specifiedTaxRegistrationField;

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
        public LegalOrganizationType SpecifiedLegalOrganization
        {
            get => this.specifiedLegalOrganizationField;
            set => this.specifiedLegalOrganizationField = value;
        }

        /// <remarks/>
        public TradeAddressType PostalTradeAddress
        {
            get => this.postalTradeAddressField;
            set => this.postalTradeAddressField = value;
        }

        /// <remarks/>
        [XmlElement("URIUniversalCommunication")]
        public UniversalCommunicationType[] URIUniversalCommunication
        {
            get => this.uRIUniversalCommunicationField;
            set => this.uRIUniversalCommunicationField = value;
        }

        /// <remarks/>
        [XmlElement("SpecifiedTaxRegistration")]
        public TaxRegistrationType[] SpecifiedTaxRegistration
        {
            get => this.specifiedTaxRegistrationField;
            set => this.specifiedTaxRegistrationField = value;
        }
    }
}

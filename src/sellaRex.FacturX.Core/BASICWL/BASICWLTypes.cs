using sellaRex.FacturX.Core.D22B;

namespace sellaRex.FacturX.Core.BASICWL
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
    public class TradeAddressType
    {
        private CodeType postcodeCodeField;
        private TextType lineOneField;
        private TextType lineTwoField;
        private TextType lineThreeField;
        private TextType cityNameField;
        private CountryIDType countryIDField;
        private TextType countrySubDivisionNameField;

        public CodeType PostcodeCode
        {
            get { return postcodeCodeField; }
            set { postcodeCodeField = value; }
        }

        public TextType LineOne
        {
            get { return lineOneField; }
            set { lineOneField = value; }
        }

        public TextType LineTwo
        {
            get { return lineTwoField; }
            set { lineTwoField = value; }
        }

        public TextType LineThree
        {
            get { return lineThreeField; }
            set { lineThreeField = value; }
        }

        public TextType CityName
        {
            get { return cityNameField; }
            set { cityNameField = value; }
        }

        public CountryIDType CountryID
        {
            get { return countryIDField; }
            set { countryIDField = value; }
        }

        public TextType CountrySubDivisionName
        {
            get { return countrySubDivisionNameField; }
            set { countrySubDivisionNameField = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100")]
    public class CountryIDType
    {
        private string valueField;

        [System.Xml.Serialization.XmlText(DataType = "token")]
        public string Value
        {
            get { return valueField; }
            set { valueField = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
    public class UniversalCommunicationType
    {
        private IDType uRIIDField;

        public IDType URIID
        {
            get { return uRIIDField; }
            set { uRIIDField = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
    public class TaxRegistrationType
    {
        private IDType idField;

        public IDType ID
        {
            get { return idField; }
            set { idField = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
    public class ReferencedDocumentType
    {
        private IDType issuerAssignedIDField;
        private FormattedDateTimeType formattedIssueDateTimeField;

        public IDType IssuerAssignedID
        {
            get { return issuerAssignedIDField; }
            set { issuerAssignedIDField = value; }
        }

        public FormattedDateTimeType FormattedIssueDateTime
        {
            get { return formattedIssueDateTimeField; }
            set { formattedIssueDateTimeField = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100")]
    public class FormattedDateTimeType
    {
        private FormattedDateTimeTypeDateTimeString dateTimeStringField;

        public FormattedDateTimeTypeDateTimeString DateTimeString
        {
            get { return dateTimeStringField; }
            set { dateTimeStringField = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100")]
    public class FormattedDateTimeTypeDateTimeString
    {
        private string formatField;
        private string valueField;

        [System.Xml.Serialization.XmlAttribute]
        public string format
        {
            get { return formatField; }
            set { formatField = value; }
        }

        [System.Xml.Serialization.XmlText]
        public string Value
        {
            get { return valueField; }
            set { valueField = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
    public class SupplyChainEventType
    {
        private DateTimeType occurrenceDateTimeField;

        public DateTimeType OccurrenceDateTime
        {
            get { return occurrenceDateTimeField; }
            set { occurrenceDateTimeField = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
    public class HeaderTradeDeliveryType
    {
        private TradePartyType shipToTradePartyField;
        private SupplyChainEventType actualDeliverySupplyChainEventField;
        private ReferencedDocumentType despatchAdviceReferencedDocumentField;

        public TradePartyType ShipToTradeParty
        {
            get { return shipToTradePartyField; }
            set { shipToTradePartyField = value; }
        }

        public SupplyChainEventType ActualDeliverySupplyChainEvent
        {
            get { return actualDeliverySupplyChainEventField; }
            set { actualDeliverySupplyChainEventField = value; }
        }

        public ReferencedDocumentType DespatchAdviceReferencedDocument
        {
            get { return despatchAdviceReferencedDocumentField; }
            set { despatchAdviceReferencedDocumentField = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
    public class HeaderTradeAgreementType
    {
        private TextType buyerReferenceField;
        private TradePartyType sellerTradePartyField;
        private TradePartyType buyerTradePartyField;
        private TradePartyType sellerTaxRepresentativeTradePartyField;
        private ReferencedDocumentType buyerOrderReferencedDocumentField;
        private ReferencedDocumentType contractReferencedDocumentField;

        public TextType BuyerReference
        {
            get { return buyerReferenceField; }
            set { buyerReferenceField = value; }
        }

        public TradePartyType SellerTradeParty
        {
            get { return sellerTradePartyField; }
            set { sellerTradePartyField = value; }
        }

        public TradePartyType BuyerTradeParty
        {
            get { return buyerTradePartyField; }
            set { buyerTradePartyField = value; }
        }

        public TradePartyType SellerTaxRepresentativeTradeParty
        {
            get { return sellerTaxRepresentativeTradePartyField; }
            set { sellerTaxRepresentativeTradePartyField = value; }
        }

        public ReferencedDocumentType BuyerOrderReferencedDocument
        {
            get { return buyerOrderReferencedDocumentField; }
            set { buyerOrderReferencedDocumentField = value; }
        }

        public ReferencedDocumentType ContractReferencedDocument
        {
            get { return contractReferencedDocumentField; }
            set { contractReferencedDocumentField = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
    public class SupplyChainTradeTransactionType
    {
        private HeaderTradeAgreementType applicableHeaderTradeAgreementField;
        private HeaderTradeDeliveryType applicableHeaderTradeDeliveryField;
        private HeaderTradeSettlementType applicableHeaderTradeSettlementField;

        public HeaderTradeAgreementType ApplicableHeaderTradeAgreement
        {
            get { return applicableHeaderTradeAgreementField; }
            set { applicableHeaderTradeAgreementField = value; }
        }

        public HeaderTradeDeliveryType ApplicableHeaderTradeDelivery
        {
            get { return applicableHeaderTradeDeliveryField; }
            set { applicableHeaderTradeDeliveryField = value; }
        }

        public HeaderTradeSettlementType ApplicableHeaderTradeSettlement
        {
            get { return applicableHeaderTradeSettlementField; }
            set { applicableHeaderTradeSettlementField = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
    public class NoteType
    {
        private TextType contentField;
        private CodeType subjectCodeField;

        public TextType Content
        {
            get { return contentField; }
            set { contentField = value; }
        }

        public CodeType SubjectCode
        {
            get { return subjectCodeField; }
            set { subjectCodeField = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100")]
    public class DocumentCodeType
    {
        private string valueField;

        [System.Xml.Serialization.XmlText(DataType = "token")]
        public string Value
        {
            get { return valueField; }
            set { valueField = value; }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
    public class ExchangedDocumentType
    {
        private IDType idField;
        private DocumentCodeType typeCodeField;
        private DateTimeType issueDateTimeField;
        private NoteType[] includedNoteField;

        public IDType ID
        {
            get { return idField; }
            set { idField = value; }
        }

        public DocumentCodeType TypeCode
        {
            get { return typeCodeField; }
            set { typeCodeField = value; }
        }

        public DateTimeType IssueDateTime
        {
            get { return issueDateTimeField; }
            set { issueDateTimeField = value; }
        }

        [System.Xml.Serialization.XmlElement("IncludedNote")]
        public NoteType[] IncludedNote
        {
            get { return includedNoteField; }
            set { includedNoteField = value; }
        }
    }
}

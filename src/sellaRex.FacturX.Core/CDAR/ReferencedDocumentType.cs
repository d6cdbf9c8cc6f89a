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
    public class ReferencedDocumentType
    {
        private IDType issuerAssignedIDField;
        private DocumentStatusCodeType statusCodeField;
        private IndicatorType copyIndicatorField;
        private IDType lineIDField;
        private DocumentCodeType typeCodeField;
        private IDType globalIDField;
        private IDType revisionIDField;
        private TextType nameField;
        private DateTimeType receiptDateTimeField;
        private BinaryObjectType[] attachmentBinaryObjectField;
        private ReferenceCodeType referenceTypeCodeField;
        private LanguageIDType languageIDField;
        private TextType[] descriptionField;
        private FormattedDateTimeType formattedIssueDateTimeField;
        private AmountType[] includedAmountField;
        private IDType versionIDField;
        private NumericType totalIssueCountNumericField;
        private TextType[] statusField;
        private CodeType processConditionCodeField;
        private TextType[] processConditionField;
        private TextType typeField;
        private TradePartyType issuerTradePartyField;
        private TradePartyType[] recipientTradePartyField;
        private TradePartyType senderTradePartyField;
        private DocumentStatusType[] specifiedDocumentStatusField;
        private SpecifiedPeriodType validitySpecifiedPeriodField;

        /// <remarks/>
        public IDType IssuerAssignedID
        {
            get => this.issuerAssignedIDField;
            set => this.issuerAssignedIDField = value;
        }

        /// <remarks/>
        public DocumentStatusCodeType StatusCode
        {
            get => this.statusCodeField;
            set => this.statusCodeField = value;
        }

        /// <remarks/>
        public IndicatorType CopyIndicator
        {
            get => this.copyIndicatorField;
            set => this.copyIndicatorField = value;
        }

        /// <remarks/>
        public IDType LineID
        {
            get => this.lineIDField;
            set => this.lineIDField = value;
        }

        /// <remarks/>
        public DocumentCodeType TypeCode
        {
            get => this.typeCodeField;
            set => this.typeCodeField = value;
        }

        /// <remarks/>
        public IDType GlobalID
        {
            get => this.globalIDField;
            set => this.globalIDField = value;
        }

        /// <remarks/>
        public IDType RevisionID
        {
            get => this.revisionIDField;
            set => this.revisionIDField = value;
        }

        /// <remarks/>
        public TextType Name
        {
            get => this.nameField;
            set => this.nameField = value;
        }

        /// <remarks/>
        public DateTimeType ReceiptDateTime
        {
            get => this.receiptDateTimeField;
            set => this.receiptDateTimeField = value;
        }

        /// <remarks/>
        [XmlElement("AttachmentBinaryObject")]
        public BinaryObjectType[] AttachmentBinaryObject
        {
            get => this.attachmentBinaryObjectField;
            set => this.attachmentBinaryObjectField = value;
        }

        /// <remarks/>
        public ReferenceCodeType ReferenceTypeCode
        {
            get => this.referenceTypeCodeField;
            set => this.referenceTypeCodeField = value;
        }

        /// <remarks/>
        public LanguageIDType LanguageID
        {
            get => this.languageIDField;
            set => this.languageIDField = value;
        }

        /// <remarks/>
        [XmlElement("Description")]
        public TextType[] Description
        {
            get => this.descriptionField;
            set => this.descriptionField = value;
        }

        /// <remarks/>
        public FormattedDateTimeType FormattedIssueDateTime
        {
            get => this.formattedIssueDateTimeField;
            set => this.formattedIssueDateTimeField = value;
        }

        /// <remarks/>
        [XmlElement("IncludedAmount")]
        public AmountType[] IncludedAmount
        {
            get => this.includedAmountField;
            set => this.includedAmountField = value;
        }

        /// <remarks/>
        public IDType VersionID
        {
            get => this.versionIDField;
            set => this.versionIDField = value;
        }

        /// <remarks/>
        public NumericType TotalIssueCountNumeric
        {
            get => this.totalIssueCountNumericField;
            set => this.totalIssueCountNumericField = value;
        }

        /// <remarks/>
        [XmlElement("Status")]
        public TextType[] Status
        {
            get => this.statusField;
            set => this.statusField = value;
        }

        /// <remarks/>
        public CodeType ProcessConditionCode
        {
            get => this.processConditionCodeField;
            set => this.processConditionCodeField = value;
        }

        /// <remarks/>
        [XmlElement("ProcessCondition")]
        public TextType[] ProcessCondition
        {
            get => this.processConditionField;
            set => this.processConditionField = value;
        }

        /// <remarks/>
        public TextType Type
        {
            get => this.typeField;
            set => this.typeField = value;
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

        /// <remarks/>
        public TradePartyType SenderTradeParty
        {
            get => this.senderTradePartyField;
            set => this.senderTradePartyField = value;
        }

        /// <remarks/>
        [XmlElement("SpecifiedDocumentStatus")]
        public DocumentStatusType[] SpecifiedDocumentStatus
        {
            get => this.specifiedDocumentStatusField;
            set => this.specifiedDocumentStatusField = value;
        }

        /// <remarks/>
        public SpecifiedPeriodType ValiditySpecifiedPeriod
        {
            get => this.validitySpecifiedPeriodField;
            set => this.validitySpecifiedPeriodField = value;
        }
    }
}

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
    public class DocumentStatusType
    {
        private DateTimeType referenceDateTimeField;
        private DocumentStatusCodeType conditionCodeField;
        private CodeType reasonCodeField;
        private TextType[] reasonField;
        private TextType[] conditionField;
        private CodeType processConditionCodeField;
        private TextType[] processConditionField;
        private CodeType reasonInformationCodeField;
        private TextType[] reasonInformationField;
        private CodeType reasonClassificationCodeField;
        private TextType[] reasonClassificationField;
        private CodeType requestedActionCodeField;
        private TextType[] requestedActionField;
        private TextType invalidInformationField;
        private TextType validInformationField;
        private NumericType sequenceNumericField;
        private NoteType[] includedNoteField;
        private DocumentCharacteristicType[] specifiedDocumentCharacteristicField;

        /// <remarks/>
        public DateTimeType ReferenceDateTime
        {
            get => this.referenceDateTimeField;
            set => this.referenceDateTimeField = value;
        }

        /// <remarks/>
        public DocumentStatusCodeType ConditionCode
        {
            get => this.conditionCodeField;
            set => this.conditionCodeField = value;
        }

        /// <remarks/>
        public CodeType ReasonCode
        {
            get => this.reasonCodeField;
            set => this.reasonCodeField = value;
        }

        /// <remarks/>
        [XmlElement("Reason")]
        public TextType[] Reason
        {
            get => this.reasonField;
            set => this.reasonField = value;
        }

        /// <remarks/>
        [XmlElement("Condition")]
        public TextType[] Condition
        {
            get => this.conditionField;
            set => this.conditionField = value;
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
        public CodeType ReasonInformationCode
        {
            get => this.reasonInformationCodeField;
            set => this.reasonInformationCodeField = value;
        }

        /// <remarks/>
        [XmlElement("ReasonInformation")]
        public TextType[] ReasonInformation
        {
            get => this.reasonInformationField;
            set => this.reasonInformationField = value;
        }

        /// <remarks/>
        public CodeType ReasonClassificationCode
        {
            get => this.reasonClassificationCodeField;
            set => this.reasonClassificationCodeField = value;
        }

        /// <remarks/>
        [XmlElement("ReasonClassification")]
        public TextType[] ReasonClassification
        {
            get => this.reasonClassificationField;
            set => this.reasonClassificationField = value;
        }

        /// <remarks/>
        public CodeType RequestedActionCode
        {
            get => this.requestedActionCodeField;
            set => this.requestedActionCodeField = value;
        }

        /// <remarks/>
        [XmlElement("RequestedAction")]
        public TextType[] RequestedAction
        {
            get => this.requestedActionField;
            set => this.requestedActionField = value;
        }

        /// <remarks/>
        public TextType InvalidInformation
        {
            get => this.invalidInformationField;
            set => this.invalidInformationField = value;
        }

        /// <remarks/>
        public TextType ValidInformation
        {
            get => this.validInformationField;
            set => this.validInformationField = value;
        }

        /// <remarks/>
        public NumericType SequenceNumeric
        {
            get => this.sequenceNumericField;
            set => this.sequenceNumericField = value;
        }

        /// <remarks/>
        [XmlElement("IncludedNote")]
        public NoteType[] IncludedNote
        {
            get => this.includedNoteField;
            set => this.includedNoteField = value;
        }

        /// <remarks/>
        [XmlElement("SpecifiedDocumentCharacteristic")]
        public DocumentCharacteristicType[] SpecifiedDocumentCharacteristic
        {
            get => this.specifiedDocumentCharacteristicField;
            set => this.specifiedDocumentCharacteristicField = value;
        }
    }
}

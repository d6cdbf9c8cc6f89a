/*
 * Holds the acknowledgement part of a cross-domain acknowledgement and response message, mapped by
 * XmlSerializer in the reusable aggregate namespace: a multiple-references flag, a type code, an
 * issue date-time and a list of referenced documents. Each property only reads or writes its
 * backing field, so nothing is checked or defaulted.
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
    public class AcknowledgementDocumentType
    {
        private IndicatorType multipleReferencesIndicatorField;
        private DocumentCodeType typeCodeField;
        private DateTimeType issueDateTimeField;
        /// <summary>
        /// XmlElement makes each array item its own ReferenceReferencedDocument element with no
        /// wrapper, and a null array writes no element.
        /// </summary>
        private ReferencedDocumentType[] referenceReferencedDocumentField;

        /// <remarks/>
        public IndicatorType MultipleReferencesIndicator
        {
            get => this.multipleReferencesIndicatorField;
            set => this.multipleReferencesIndicatorField = value;
        }

        /// <remarks/>
        public DocumentCodeType TypeCode
        {
            get => this.typeCodeField;
            set => this.typeCodeField = value;
        }

        /// <remarks/>
        public DateTimeType IssueDateTime
        {
            get => this.issueDateTimeField;
            set => this.issueDateTimeField = value;
        }

        /// <remarks/>
        [XmlElement("ReferenceReferencedDocument")]
        public ReferencedDocumentType[] ReferenceReferencedDocument
        {
            get => this.referenceReferencedDocumentField;
            set => this.referenceReferencedDocumentField = value;
        }
    }
}

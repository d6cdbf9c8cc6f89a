/*
 * Header of the invoice document: the ID, type code, issue date and notes, written in that order
 * as children of ExchangedDocument.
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
    public class ExchangedDocumentType
    {
        /// <summary>
        /// A null ID omits the ID element entirely.
        /// </summary>
        private IDType idField;
        private DocumentCodeType typeCodeField;
        /// <summary>
        /// The issue date is a DateTimeType, so the actual date text sits one level deeper, in its
        /// DateTimeString item.
        /// </summary>
        private DateTimeType issueDateTimeField;
        /// <summary>
        /// Notes repeat as IncludedNote siblings without a wrapper, and a null array writes none.
        /// </summary>
        private NoteType[] includedNoteField;

        /// <remarks/>
        public IDType ID
        {
            get => this.idField;
            set => this.idField = value;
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
        [XmlElement("IncludedNote")]
        public NoteType[] IncludedNote
        {
            get => this.includedNoteField;
            set => this.includedNoteField = value;
        }
    }
}

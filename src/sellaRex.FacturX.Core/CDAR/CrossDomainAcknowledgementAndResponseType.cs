/*
 * Maps the root of a cross-domain acknowledgement and response message for XmlSerializer. The
 * XmlRoot attribute names the element and its namespace, and the three properties hold the
 * document context, the exchanged document header and the acknowledgement itself. The other types
 * in this namespace form the tree beneath it, each property only passing its backing field
 * through.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core.CDAR
{
    /// <remarks/>
    [XmlType(Namespace = "urn:un:unece:uncefact:data:standard:CrossDomainAcknowledgementAndResponse:100")]
    [XmlRoot("CrossDomainAcknowledgementAndResponse", Namespace = "urn:un:unece:uncefact:data:standard:CrossDomainAcknowledgementAndResponse:100", IsNullable = false)]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CrossDomainAcknowledgementAndResponseType
    {
        /// <summary>
        /// Holds the business process and guideline parameters of the message.
        /// </summary>
        private ExchangedDocumentContextType exchangedDocumentContextField;
        /// <summary>
        /// Holds the ID, name, issue time and parties of the message.
        /// </summary>
        private ExchangedDocumentType exchangedDocumentField;
        /// <summary>
        /// Holds the type code, issue time and referenced documents being acknowledged.
        /// </summary>
        private AcknowledgementDocumentType acknowledgementDocumentField;

        /// <remarks/>
        public ExchangedDocumentContextType ExchangedDocumentContext
        {
            get => this.exchangedDocumentContextField;
            set => this.exchangedDocumentContextField = value;
        }

        /// <remarks/>
        public ExchangedDocumentType ExchangedDocument
        {
            get => this.exchangedDocumentField;
            set => this.exchangedDocumentField = value;
        }

        /// <remarks/>
        public AcknowledgementDocumentType AcknowledgementDocument
        {
            get => this.acknowledgementDocumentField;
            set => this.acknowledgementDocumentField = value;
        }
    }
}

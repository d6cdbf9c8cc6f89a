/*
 * Root object of the invoice: XmlRoot maps it to the CrossIndustryInvoice element, so an
 * XmlSerializer built for this type reads and writes whole invoices. Its three children carry the
 * context, the document header and the trade transaction, and the serializer writes them in the
 * order the properties are declared.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core.D22B
{
    /// <remarks/>
    [XmlType(Namespace = "urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100")]
    [XmlRoot("CrossIndustryInvoice", Namespace = "urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100", IsNullable = false)]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CrossIndustryInvoiceType
    {
        /// <summary>
        /// Reordering these properties changes the element order in the output, and schema
        /// validation depends on that order. A null child is left out rather than written empty.
        /// </summary>
        private ExchangedDocumentContextType exchangedDocumentContextField;
        private ExchangedDocumentType exchangedDocumentField;
        private SupplyChainTradeTransactionType supplyChainTradeTransactionField;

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
        public SupplyChainTradeTransactionType SupplyChainTradeTransaction
        {
            get => this.supplyChainTradeTransactionField;
            set => this.supplyChainTradeTransactionField = value;
        }
    }
}

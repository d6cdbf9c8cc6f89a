/*
 * Holds the context of an exchanged message for XmlSerializer as two parameters, one for the
 * business process and one for the guideline. Both are DocumentContextParameterType, so each
 * reduces to an ID element with its own optional scheme attribute.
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
    public class ExchangedDocumentContextType
    {
        /// <summary>
        /// Null writes no BusinessProcessSpecifiedDocumentContextParameter element; the same holds
        /// for the guideline parameter.
        /// </summary>
        private DocumentContextParameterType businessProcessSpecifiedDocumentContextParameterField;
        private DocumentContextParameterType guidelineSpecifiedDocumentContextParameterField;

        /// <remarks/>
        public DocumentContextParameterType BusinessProcessSpecifiedDocumentContextParameter
        {
            get => this.businessProcessSpecifiedDocumentContextParameterField;
            set => this.businessProcessSpecifiedDocumentContextParameterField = value;
        }

        /// <remarks/>
        public DocumentContextParameterType GuidelineSpecifiedDocumentContextParameter
        {
            get => this.guidelineSpecifiedDocumentContextParameterField;
            set => this.guidelineSpecifiedDocumentContextParameterField = value;
        }
    }
}

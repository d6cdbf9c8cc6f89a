/*
 * Describes the document context as two lists of DocumentContextParameterType, with
 * business-process parameters first and guideline parameters second, following declaration order.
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
    public class ExchangedDocumentContextType
    {
        /// <summary>
        /// XmlElement on these arrays writes each entry as a repeated sibling element with no
        /// wrapping list element. A null array writes nothing, and on reading, the serializer
        /// builds the array from however many matching elements appear.
        /// </summary>
        private DocumentContextParameterType[] businessProcessSpecifiedDocumentContextParameterField;
        private DocumentContextParameterType[] guidelineSpecifiedDocumentContextParameterField;

        /// <remarks/>
        [XmlElement("BusinessProcessSpecifiedDocumentContextParameter")]
        public DocumentContextParameterType[] BusinessProcessSpecifiedDocumentContextParameter
        {
            get => this.businessProcessSpecifiedDocumentContextParameterField;
            set => this.businessProcessSpecifiedDocumentContextParameterField = value;
        }

        /// <remarks/>
        [XmlElement("GuidelineSpecifiedDocumentContextParameter")]
        public DocumentContextParameterType[] GuidelineSpecifiedDocumentContextParameter
        {
            get => this.guidelineSpecifiedDocumentContextParameterField;
            set => this.guidelineSpecifiedDocumentContextParameterField = value;
        }
    }
}

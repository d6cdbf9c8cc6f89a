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
    public class UniversalCommunicationType
    {
        private IDType uRIIDField;
        private TextType completeNumberField;

        /// <remarks/>
        public IDType URIID
        {
            get => this.uRIIDField;
            set => this.uRIIDField = value;
        }

        /// <remarks/>
        public TextType CompleteNumber
        {
            get => this.completeNumberField;
            set => this.completeNumberField = value;
        }
    }
}

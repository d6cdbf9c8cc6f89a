using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core.CDAR
{
    /// <remarks/>
    [XmlType(Namespace = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.8.9037.0")]
    public class CountryIDType
    {
        private string listIDField;
        private string schemeAgencyIDField;
        private string valueField;

        public CountryIDType()
        {
            this.listIDField = "ISO 3166-1 2A";
            this.schemeAgencyIDField = "5";
        }

        /// <remarks/>
        [XmlAttribute(DataType = "token")]
        [DefaultValue("ISO 3166-1 2A")]
        public string listID
        {
            get => this.listIDField;
            set => this.listIDField = value;
        }

        /// <remarks/>
        [XmlAttribute(DataType = "token")]
        [DefaultValue("5")]
        public string schemeAgencyID
        {
            get => this.schemeAgencyIDField;
            set => this.schemeAgencyIDField = value;
        }

        /// <remarks/>
        [XmlText(DataType = "token")]
        public string Value
        {
            get => this.valueField;
            set => this.valueField = value;
        }
    }
}

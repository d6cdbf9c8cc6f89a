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
    public class DocumentCodeType
    {
        private string listIDField;
        private string listAgencyIDField;
        private string valueField;

        public DocumentCodeType()
        {
            this.listIDField = "1001";
            this.listAgencyIDField = "6";
        }

        /// <remarks/>
        [XmlAttribute(DataType = "token")]
        [DefaultValue("1001")]
        public string listID
        {
            get => this.listIDField;
            set => this.listIDField = value;
        }

        /// <remarks/>
        [XmlAttribute(DataType = "token")]
        [DefaultValue("6")]
        public string listAgencyID
        {
            get => this.listAgencyIDField;
            set => this.listAgencyIDField = value;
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

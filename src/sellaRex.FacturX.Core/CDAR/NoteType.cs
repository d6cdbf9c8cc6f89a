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
    public class NoteType
    {
        private CodeType contentCodeField;
        private TextType[] contentField;
        private CodeType subjectCodeField;

        /// <remarks/>
        public CodeType ContentCode
        {
            get => this.contentCodeField;
            set => this.contentCodeField = value;
        }

        /// <remarks/>
        [XmlElement("Content")]
        public TextType[] Content
        {
            get => this.contentField;
            set => this.contentField = value;
        }

        /// <remarks/>
        public CodeType SubjectCode
        {
            get => this.subjectCodeField;
            set => this.subjectCodeField = value;
        }
    }
}

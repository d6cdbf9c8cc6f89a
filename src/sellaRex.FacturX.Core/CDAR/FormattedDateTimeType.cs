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
    public class FormattedDateTimeType
    {
        private FormattedDateTimeTypeDateTimeString dateTimeStringField;

        /// <remarks/>
        public FormattedDateTimeTypeDateTimeString DateTimeString
        {
            get => this.dateTimeStringField;
            set => this.dateTimeStringField = value;
        }
    }
}

/*
 * Holds a date-time string with its format attribute, the same shape as DateTimeTypeDateTimeString
 * but mapped as an anonymous type in the qualified data type namespace.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core.CDAR
{
    /// <remarks/>
    [XmlType(AnonymousType = true, Namespace = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class FormattedDateTimeTypeDateTimeString
    {
        private string formatField;
        /// <summary>
        /// Kept as the raw string; no parsing against the format happens here.
        /// </summary>
        private string valueField;

        /// <remarks/>
        [XmlAttribute]
        public string format
        {
            get => this.formatField;
            set => this.formatField = value;
        }

        /// <remarks/>
        [XmlText]
        public string Value
        {
            get => this.valueField;
            set => this.valueField = value;
        }
    }
}

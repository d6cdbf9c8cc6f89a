/*
 * A quantity with its unit: the decimal Value is the element text and unitCode an xs:token
 * attribute.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core.D22B
{
    /// <remarks/>
    [XmlType(Namespace = "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class QuantityType
    {
        /// <summary>
        /// A null unitCode omits the attribute, leaving a bare number.
        /// </summary>
        private string unitCodeField;
        /// <summary>
        /// Because this is a decimal, an unset quantity is written as 0 instead of disappearing;
        /// for example, new QuantityType() produces an element whose text is 0.
        /// </summary>
        private decimal valueField;

        /// <remarks/>
        [XmlAttribute(DataType = "token")]
        public string unitCode
        {
            get => this.unitCodeField;
            set => this.unitCodeField = value;
        }

        /// <remarks/>
        [XmlText]
        public decimal Value
        {
            get => this.valueField;
            set => this.valueField = value;
        }
    }
}

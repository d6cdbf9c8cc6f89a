/*
 * Holds a decimal amount with its currency as XmlSerializer maps it in the unqualified data type
 * namespace: the currency is an attribute and the amount is the element text.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core.CDAR
{
    /// <remarks/>
    [XmlType(Namespace = "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class AmountType
    {
        /// <summary>
        /// Written as a token attribute; null omits it.
        /// </summary>
        private string currencyIDField;
        /// <summary>
        /// XmlSerializer writes the decimal in invariant format, so with a point and never a comma.
        /// </summary>
        private decimal valueField;

        /// <remarks/>
        [XmlAttribute(DataType = "token")]
        public string currencyID
        {
            get => this.currencyIDField;
            set => this.currencyIDField = value;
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

/*
 * Wraps a currency code as element text with an optional listAgencyID attribute. Both are
 * xs:token, so the serializer treats them as strings and does not check them against any code
 * list.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core.D22B
{
    /// <remarks/>
    [XmlType(Namespace = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CurrencyCodeType
    {
        /// <summary>
        /// Left null, the listAgencyID attribute is omitted.
        /// </summary>
        private string listAgencyIDField;
        private string valueField;

        /// <remarks/>
        [XmlAttribute(DataType = "token")]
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

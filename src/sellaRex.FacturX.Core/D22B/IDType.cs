/*
 * Generic identifier used across the model: Value is the element text and schemeID an optional
 * attribute, both xs:token strings.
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
    public class IDType
    {
        /// <summary>
        /// A null schemeID omits the attribute. Parties, lines, documents, legal organizations,
        /// context parameters and tax registrations all share this type.
        /// </summary>
        private string schemeIDField;
        private string valueField;

        /// <remarks/>
        [XmlAttribute(DataType = "token")]
        public string schemeID
        {
            get => this.schemeIDField;
            set => this.schemeIDField = value;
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

/*
 * Holds free text as element text for XmlSerializer, with no language or other attribute.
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
    public class TextType
    {
        /// <summary>
        /// Not typed as token, unlike the ID and code values, so the text is written as set.
        /// </summary>
        private string valueField;

        /// <remarks/>
        [XmlText]
        public string Value
        {
            get => this.valueField;
            set => this.valueField = value;
        }
    }
}

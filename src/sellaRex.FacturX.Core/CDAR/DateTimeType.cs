/*
 * Wraps a date-time for XmlSerializer as an object slot whose only mapped form is a DateTimeString
 * element.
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
    public class DateTimeType
    {
        /// <summary>
        /// Must hold a DateTimeTypeDateTimeString or null; XmlSerializer cannot write any other
        /// type here.
        /// </summary>
        private object itemField;

        /// <remarks/>
        [XmlElement("DateTimeString", typeof(DateTimeTypeDateTimeString))]
        public object Item
        {
            get => this.itemField;
            set => this.itemField = value;
        }
    }
}

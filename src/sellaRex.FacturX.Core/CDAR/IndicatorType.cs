/*
 * Holds a yes/no flag for XmlSerializer as a child Indicator element, written as true or false.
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
    public class IndicatorType
    {
        /// <summary>
        /// Defaults to false, so an unset indicator is written as false rather than left out.
        /// </summary>
        private bool indicatorField;

        /// <remarks/>
        public bool Indicator
        {
            get => this.indicatorField;
            set => this.indicatorField = value;
        }
    }
}

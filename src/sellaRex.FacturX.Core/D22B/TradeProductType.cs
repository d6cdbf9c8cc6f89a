/*
 * The product of a line item, carrying only its names.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core.D22B
{
    /// <remarks/>
    [XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class TradeProductType
    {
        /// <summary>
        /// Name is an array of TextType, so several names are written as repeated Name elements,
        /// and a null array writes none.
        /// </summary>
        private TextType[] nameField;

        /// <remarks/>
        [XmlElement("Name")]
        public TextType[] Name
        {
            get => this.nameField;
            set => this.nameField = value;
        }
    }
}

/*
 * Delivery data for one line item, limited to the billed quantity.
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
    public class LineTradeDeliveryType
    {
        /// <summary>
        /// The quantity carries its unit in QuantityType.unitCode and its decimal amount as text,
        /// and a null value omits BilledQuantity.
        /// </summary>
        private QuantityType billedQuantityField;

        /// <remarks/>
        public QuantityType BilledQuantity
        {
            get => this.billedQuantityField;
            set => this.billedQuantityField = value;
        }
    }
}

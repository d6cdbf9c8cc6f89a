/*
 * Holds delivery details for the whole invoice, limited to the actual delivery event, whose date
 * is in SupplyChainEventType.OccurrenceDateTime.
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
    public class HeaderTradeDeliveryType
    {
        /// <summary>
        /// A null value omits ActualDeliverySupplyChainEvent, so a delivery block with no event is
        /// written as an empty element.
        /// </summary>
        private SupplyChainEventType actualDeliverySupplyChainEventField;

        /// <remarks/>
        public SupplyChainEventType ActualDeliverySupplyChainEvent
        {
            get => this.actualDeliverySupplyChainEventField;
            set => this.actualDeliverySupplyChainEventField = value;
        }
    }
}

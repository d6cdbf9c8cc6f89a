/*
 * Carries the line-level monetary total of a trade settlement as an amount array for
 * XmlSerializer. The class has no logic beyond storing the field.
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
    public class TradeSettlementLineMonetarySummationType
    {
        private AmountType[] lineTotalAmountField;

        /// <remarks/>
        [XmlElement("LineTotalAmount")]
        public AmountType[] LineTotalAmount
        {
            // Each array entry becomes its own LineTotalAmount element. A null array writes none.
            get => this.lineTotalAmountField;
            set => this.lineTotalAmountField = value;
        }
    }
}

/*
 * Holds the header-level monetary totals of a trade settlement for XmlSerializer. It has six
 * amount arrays, and each one is written as repeated sibling elements named after its property, in
 * the ReusableAggregateBusinessInformationEntity:100 namespace. The properties only read and write
 * private fields. Nothing here computes the totals, checks them against each other, or limits how
 * many entries an array holds.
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
    public class TradeSettlementHeaderMonetarySummationType
    {
        /// <summary>
        /// Any of these arrays may be null. XmlSerializer then writes no element at all for that
        /// total, so a missing total and a null field look the same in the output.
        /// </summary>
        private AmountType[] lineTotalAmountField;
        private AmountType[] taxBasisTotalAmountField;
        private AmountType[] taxTotalAmountField;
        private AmountType[] grandTotalAmountField;
        private AmountType[] totalPrepaidAmountField;
        private AmountType[] duePayableAmountField;

        /// <remarks/>
        [XmlElement("LineTotalAmount")]
        public AmountType[] LineTotalAmount
        {
            get => this.lineTotalAmountField;
            set => this.lineTotalAmountField = value;
        }

        /// <remarks/>
        [XmlElement("TaxBasisTotalAmount")]
        public AmountType[] TaxBasisTotalAmount
        {
            get => this.taxBasisTotalAmountField;
            set => this.taxBasisTotalAmountField = value;
        }

        /// <remarks/>
        [XmlElement("TaxTotalAmount")]
        public AmountType[] TaxTotalAmount
        {
            get => this.taxTotalAmountField;
            set => this.taxTotalAmountField = value;
        }

        /// <remarks/>
        [XmlElement("GrandTotalAmount")]
        public AmountType[] GrandTotalAmount
        {
            // Because of the XmlElement attribute, an array with two entries serializes as two
            // consecutive GrandTotalAmount elements, with no wrapping parent element around them.
            get => this.grandTotalAmountField;
            set => this.grandTotalAmountField = value;
        }

        /// <remarks/>
        [XmlElement("TotalPrepaidAmount")]
        public AmountType[] TotalPrepaidAmount
        {
            get => this.totalPrepaidAmountField;
            set => this.totalPrepaidAmountField = value;
        }

        /// <remarks/>
        [XmlElement("DuePayableAmount")]
        public AmountType[] DuePayableAmount
        {
            get => this.duePayableAmountField;
            set => this.duePayableAmountField = value;
        }
    }
}

/*
 * Describes one tax entry for XmlSerializer: calculated and basis amounts as repeatable elements,
 * plus a single type code, category code and rate. No values are validated or derived here, so the
 * calculated amount is not checked against basis times rate.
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
    public class TradeTaxType
    {
        private AmountType[] calculatedAmountField;
        private TaxTypeCodeType typeCodeField;
        private AmountType[] basisAmountField;
        private TaxCategoryCodeType categoryCodeField;
        private PercentType rateApplicablePercentField;

        /// <remarks/>
        [XmlElement("CalculatedAmount")]
        public AmountType[] CalculatedAmount
        {
            get => this.calculatedAmountField;
            set => this.calculatedAmountField = value;
        }

        /// <remarks/>
        public TaxTypeCodeType TypeCode
        {
            // This property has no XmlElement attribute, so it serializes as one element named
            // TypeCode. XmlSerializer writes elements in the order the properties are declared, so
            // moving this property changes the element order in the output.
            get => this.typeCodeField;
            set => this.typeCodeField = value;
        }

        /// <remarks/>
        [XmlElement("BasisAmount")]
        public AmountType[] BasisAmount
        {
            get => this.basisAmountField;
            set => this.basisAmountField = value;
        }

        /// <remarks/>
        public TaxCategoryCodeType CategoryCode
        {
            get => this.categoryCodeField;
            set => this.categoryCodeField = value;
        }

        /// <remarks/>
        public PercentType RateApplicablePercent
        {
            // A null value omits the element entirely, because XmlSerializer writes nothing for
            // null reference members.
            get => this.rateApplicablePercentField;
            set => this.rateApplicablePercentField = value;
        }
    }
}

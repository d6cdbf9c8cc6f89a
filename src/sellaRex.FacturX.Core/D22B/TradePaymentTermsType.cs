/*
 * One payment term: any number of description texts followed by an optional due date.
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
    public class TradePaymentTermsType
    {
        /// <summary>
        /// Each description becomes its own Description element, and a null array writes none.
        /// </summary>
        private TextType[] descriptionField;
        /// <summary>
        /// The due date is a DateTimeType, so its text lies in the nested DateTimeString item.
        /// </summary>
        private DateTimeType dueDateDateTimeField;

        /// <remarks/>
        [XmlElement("Description")]
        public TextType[] Description
        {
            get => this.descriptionField;
            set => this.descriptionField = value;
        }

        /// <remarks/>
        public DateTimeType DueDateDateTime
        {
            get => this.dueDateDateTimeField;
            set => this.dueDateDateTimeField = value;
        }
    }
}

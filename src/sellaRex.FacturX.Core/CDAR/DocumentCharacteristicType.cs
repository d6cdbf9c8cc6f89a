/*
 * Holds a document characteristic for XmlSerializer as five optional parts: an ID, a type code, a
 * value-changed flag, a name and a location. Each property only passes its backing field through,
 * and a null part is written as no element at all.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core.CDAR
{
    /// <remarks/>
    [XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class DocumentCharacteristicType
    {
        private IDType idField;
        private CodeType typeCodeField;
        /// <summary>
        /// This is an IndicatorType, so the flag is a nested Indicator element rather than text on
        /// this element.
        /// </summary>
        private IndicatorType valueChangedField;
        private TextType nameField;
        private TextType locationField;

        /// <remarks/>
        public IDType ID
        {
            get => this.idField;
            set => this.idField = value;
        }

        /// <remarks/>
        public CodeType TypeCode
        {
            get => this.typeCodeField;
            set => this.typeCodeField = value;
        }

        /// <remarks/>
        public IndicatorType ValueChanged
        {
            get => this.valueChangedField;
            set => this.valueChangedField = value;
        }

        /// <remarks/>
        public TextType Name
        {
            get => this.nameField;
            set => this.nameField = value;
        }

        /// <remarks/>
        public TextType Location
        {
            get => this.locationField;
            set => this.locationField = value;
        }
    }
}

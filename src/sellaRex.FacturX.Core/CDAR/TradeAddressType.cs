using System;
using System.CodeDom.Compiler;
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
    [GeneratedCode("xsd", "4.8.9037.0")]
    public class TradeAddressType
    {
        private CodeType postcodeCodeField;
        private TextType lineOneField;
        private TextType lineTwoField;
        private TextType lineThreeField;
        private TextType lineFourField;
        private TextType lineFiveField;
        private TextType streetNameField;
        private TextType cityNameField;
        private CountryIDType countryIDField;
        private TextType countryNameField;
        private IDType countrySubDivisionIDField;
        private TextType countrySubDivisionNameField;

        /// <remarks/>
        public CodeType PostcodeCode
        {
            get => this.postcodeCodeField;
            set => this.postcodeCodeField = value;
        }

        /// <remarks/>
        public TextType LineOne
        {
            get => this.lineOneField;
            set => this.lineOneField = value;
        }

        /// <remarks/>
        public TextType LineTwo
        {
            get => this.lineTwoField;
            set => this.lineTwoField = value;
        }

        /// <remarks/>
        public TextType LineThree
        {
            get => this.lineThreeField;
            set => this.lineThreeField = value;
        }

        /// <remarks/>
        public TextType LineFour
        {
            get => this.lineFourField;
            set => this.lineFourField = value;
        }

        /// <remarks/>
        public TextType LineFive
        {
            get => this.lineFiveField;
            set => this.lineFiveField = value;
        }

        /// <remarks/>
        public TextType StreetName
        {
            get => this.streetNameField;
            set => this.streetNameField = value;
        }

        /// <remarks/>
        public TextType CityName
        {
            get => this.cityNameField;
            set => this.cityNameField = value;
        }

        /// <remarks/>
        public CountryIDType CountryID
        {
            get => this.countryIDField;
            set => this.countryIDField = value;
        }

        /// <remarks/>
        public TextType CountryName
        {
            get => this.countryNameField;
            set => this.countryNameField = value;
        }

        /// <remarks/>
        public IDType CountrySubDivisionID
        {
            get => this.countrySubDivisionIDField;
            set => this.countrySubDivisionIDField = value;
        }

        /// <remarks/>
        public TextType CountrySubDivisionName
        {
            get => this.countrySubDivisionNameField;
            set => this.countrySubDivisionNameField = value;
        }
    }
}

/*
 * The postal address of a trade party: postcode, up to three address lines, city and country,
 * written in that order. Each part is a single optional element, and a null part is left out, so
 * an address can hold just a country.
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
    public class TradeAddressType
    {
        /// <summary>
        /// The postcode is a CodeType, unlike the lines and city, which are TextType.
        /// </summary>
        private CodeType postcodeCodeField;
        /// <summary>
        /// These three fixed properties cap the address at three lines, so a fourth line has no
        /// place in this type.
        /// </summary>
        private TextType lineOneField;
        private TextType lineTwoField;
        private TextType lineThreeField;
        private TextType cityNameField;
        /// <summary>
        /// The country comes last and is a CountryIDType, which holds text plus an optional
        /// schemeAgencyID attribute.
        /// </summary>
        private CountryIDType countryIDField;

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
    }
}

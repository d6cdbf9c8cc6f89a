/*
 * One tax registration of a trade party, holding only an ID.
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
    public class TaxRegistrationType
    {
        /// <summary>
        /// TradePartyType keeps these in an array, so a party can list several registrations as
        /// repeated elements.
        /// </summary>
        private IDType idField;

        /// <remarks/>
        public IDType ID
        {
            get => this.idField;
            set => this.idField = value;
        }
    }
}

/*
 * Wraps a single identifier element, URIID, in the ReusableAggregateBusinessInformationEntity:100
 * namespace for XmlSerializer.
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
    public class UniversalCommunicationType
    {
        private IDType uRIIDField;

        /// <remarks/>
        public IDType URIID
        {
            // The element name is taken from the property name as it stands, since no XmlElement
            // attribute renames it.
            get => this.uRIIDField;
            set => this.uRIIDField = value;
        }
    }
}

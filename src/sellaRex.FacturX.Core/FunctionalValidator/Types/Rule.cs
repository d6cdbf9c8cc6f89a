/*
 * Maps a Schematron rule: the context path it applies to, with its let variables, asserts and
 * reports, each filled by XmlSerializer from repeated child elements.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core.FunctionalValidator.Types
{
    public class Rule
    {
        [XmlAttribute(AttributeName="context")]
        public string Context { get; set; }

        [XmlElement(ElementName="let")]
        public Collection<Let> Variables { get; } = new Collection<Let>();

        [XmlElement(ElementName="assert")]
        public Collection<Assert> Assertions { get; } = new Collection<Assert>();

        [XmlElement(ElementName="report")]
        public Collection<Report> Reports { get; } = new Collection<Report>();
    }

}

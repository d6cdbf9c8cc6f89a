/*
 * Maps a Schematron pattern element for XmlSerializer: an id, an abstract flag, and the let
 * variables and rules it contains.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System;

namespace sellaRex.FacturX.Core.FunctionalValidator.Types
{
    [Serializable]
    // <pattern id="BR-FR-UBL-16">
    [XmlRoot(ElementName="pattern", Namespace = "http://purl.oclc.org/dsdl/schematron")]
    public class Pattern
    {
        [XmlAttribute(AttributeName="id")]
        public string Id { get; set; }

        [XmlAttribute(AttributeName="abstract")]
        public bool Abstract { get; set; }

        /// <summary>
        /// The collections are get-only, so XmlSerializer fills them by adding to the existing
        /// instance; the readonly fields are created here and never replaced.
        /// </summary>
        private readonly Collection<Let> _variables = new Collection<Let>();

        [XmlElement(ElementName="let")]
        public Collection<Let> Variables
        {
            get
            {
                return _variables;
            }
        }
        private readonly Collection<Rule> _rules = new Collection<Rule>();

        [XmlElement(ElementName="rule")]
        public Collection<Rule> Rules
        {
            get
            {
                return _rules;
            }
        }
    }
}

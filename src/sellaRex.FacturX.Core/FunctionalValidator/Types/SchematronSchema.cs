/*
 * Root type for deserializing a Schematron schema document: its id, schemaVersion and title, plus
 * the ns declarations and the patterns that hold the rules.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System;

namespace sellaRex.FacturX.Core.FunctionalValidator.Types
{
    [Serializable]
    [XmlRoot(ElementName="schema", Namespace = SchematronNamespace)]
    public class SchematronSchema
    {
        /// <summary>
        /// The XmlRoot attribute uses this constant, so only a schema element in this namespace is
        /// accepted as the root.
        /// </summary>
        public const string SchematronNamespace = "http://purl.oclc.org/dsdl/schematron";

        [XmlAttribute(AttributeName="id")]
        public string Id { get; set; }

        [XmlAttribute(AttributeName="schemaVersion")]
        public string SchemaVersion { get; set; }

        [XmlElement(ElementName="title")]
        public string Title { get; set; }

        private readonly Collection<Ns> _namespaces = new Collection<Ns>();

        [XmlElement(ElementName="ns")]
        public Collection<Ns> Namespaces
        {
            get
            {
                return _namespaces;
            }
        }

        /// <summary>
        /// Like the namespaces, this collection is created once and filled by XmlSerializer through
        /// the getter.
        /// </summary>
        private readonly Collection<Pattern> _pattern = new Collection<Pattern>();

        [XmlElement(ElementName="pattern")]
        public Collection<Pattern> Patterns 
        { 
            get
            {
                return _pattern;
            }
        }
    }
}

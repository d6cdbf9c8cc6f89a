/*
 * Maps a Schematron ns element: a namespace URI and the prefix used for it in rule expressions.
 */
using System.Xml.Serialization;
using System;

namespace sellaRex.FacturX.Core.FunctionalValidator.Types
{
    [Serializable]
    public class Ns
    {
        [XmlAttribute(AttributeName="uri")]
        public string Uri { get; set; }

        [XmlAttribute(AttributeName="prefix")]
        public string Prefix { get; set; }
    }
}

/*
 * Reads and writes a Schematron let variable. Its value comes either from a value attribute or
 * from the element's inner XML, and ValueIsElement records which one was used.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System;

namespace sellaRex.FacturX.Core.FunctionalValidator.Types
{
    [Serializable]
    public class Let: IXmlSerializable
    {

        public string Name { get; set; }

        public bool ValueIsElement { get; set; }

        public string Value { get; set; }
        public XmlSchema GetSchema()
        {
            return null;
        }   

        public void ReadXml(XmlReader reader)
        {
            if (reader == null) 
                throw new ArgumentNullException(nameof(reader));

            Name = reader.GetAttribute("name");

            if (reader.GetAttribute("value") != null)
            {
                Value = reader.GetAttribute("value");
            }
            else
            {
                ValueIsElement = true;
                // ReadInnerXml returns the element's content as markup and advances the reader
                // past the element.
                Value = reader.ReadInnerXml();
            }
            reader.Read();
        }

        public void WriteXml(XmlWriter writer)
        {
            if (Name != null)
                writer.WriteAttributeString("name", Name);

            // A value taken from element content is written back as raw content, not as an
            // attribute, so the shape that was read in is reproduced; an empty value writes
            // nothing.
            if (ValueIsElement)
            {
                if (!string.IsNullOrEmpty(Value))
                    writer.WriteRaw(Value);
            }
            else if (Value != null)
            {
                writer.WriteAttributeString("value", Value);
            }
        }
    }
}

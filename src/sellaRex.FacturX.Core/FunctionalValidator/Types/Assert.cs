/*
 * Reads and writes a Schematron assert or report element by hand. The test, flag and id attributes
 * map to properties. The mixed content becomes DescriptionFragment: text is collapsed to single
 * spaces and escaped, while child elements are kept as raw XML.
 */
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using System.Text;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core.FunctionalValidator.Types
{
    public class Assert: IXmlSerializable
    {
        public string Test { get; set; }
        public string Flag { get; set; }
        public string Id { get; set; }
        public string DescriptionFragment { get; set; }

        private static readonly Regex CleanRegex = new Regex(@"\s+", RegexOptions.Compiled);

        private static string Clean(string value)
        {
            return CleanRegex.Replace(value, " ");
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToAttribute("test"))
                Test = reader.Value;
            if (reader.MoveToAttribute("flag"))
                Flag = reader.Value;
            if (reader.MoveToAttribute("id"))
                Id = reader.Value;

            // Goes back to the element node, since IsEmptyElement and the following Read only make
            // sense with the reader there.
            reader.MoveToElement();

            var fragmentBuilder = new StringBuilder();

            if (!reader.IsEmptyElement)
            {
                reader.Read();

                // Runs until the closing assert or report tag; the EOF check ends the loop on
                // input where that tag never comes.
                while (reader.NodeType != XmlNodeType.EndElement
                       || (reader.Name != "assert" && reader.Name != "report"))
                {
                    if (reader.EOF)
                        break;

                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // ReadOuterXml keeps the child's markup and already moves the reader
                            // past it, so no Read follows.
                            var outer = reader.ReadOuterXml();
                            fragmentBuilder.Append(outer);
                            break;
                        case XmlNodeType.CDATA:
                        case XmlNodeType.Whitespace:
                        case XmlNodeType.SignificantWhitespace:
                        case XmlNodeType.Text:
                            // For example, "a\n  < b" becomes "a &lt; b": runs of whitespace
                            // collapse first, then escaping keeps the fragment valid for WriteRaw.
                            fragmentBuilder.Append(System.Security.SecurityElement.Escape(Clean(reader.Value)));
                            reader.Read();
                            break;
                        default:
                            reader.Read();
                            break;
                    }
                }

                if (reader.NodeType == XmlNodeType.EndElement
                    && (reader.Name == "assert" || reader.Name == "report"))
                {
                    reader.ReadEndElement();
                }
            }
            else
            {
                // An empty element has no content or end tag, so one Read steps past it.
                reader.Read();
            }

            DescriptionFragment = fragmentBuilder.ToString().Trim();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            if (Test != null)
                writer.WriteAttributeString("test", Test);
            if (Flag != null)
                writer.WriteAttributeString("flag", Flag);
            if (Id != null)
                writer.WriteAttributeString("id", Id);

            if (!string.IsNullOrEmpty(DescriptionFragment))
            {
                // Written unescaped as markup, relying on the escaping done in ReadXml.
                writer.WriteRaw(DescriptionFragment);
            }
        }
    }
}

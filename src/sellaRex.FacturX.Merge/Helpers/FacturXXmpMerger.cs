/*
 * Updates or creates a PDF's XMP packet so that it declares PDF/A part 3, a Factur-X extension
 * schema and four fx properties. Merge gets the packet through ReadOrCreateXmp and GetXmp, or an
 * empty x:xmpmeta/rdf:RDF skeleton when there is none. It adds each missing rdf:Description block
 * and writes the XML back through WriteBackXmp. The metadata dictionary found while reading is
 * passed along as an out value, so the write reuses that object. IsPDFA3 reuses GetXmp for a
 * read-only check of pdfaid:part.
 */
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.Advanced;
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace sellaRex.FacturX.Merge.Helpers
{
    /// <summary>
    /// Immutable values for the XMP: PdfAConformance goes into pdfaid:conformance, and the other
    /// three go into the matching fx elements.
    /// </summary>
    public sealed class FacturXXmpOptions
    {
        public string ConformanceLevel { get; }
        public string Version { get; }
        public string XmlFileName { get; }
        public string PdfAConformance { get; }

        public FacturXXmpOptions(string conformanceLevel, string version, string xmlFileName, string pdfAConformance = "B")
        {
            ConformanceLevel = conformanceLevel;
            Version = version;
            XmlFileName = xmlFileName;
            PdfAConformance = pdfAConformance;
        }
    }

    internal static class FacturXXmpMerger
    {
        /// <summary>
        /// Blocks are added only when absent, so a second call adds no pdfaid block or schema and
        /// only replaces the four fx values. Throws if an argument is null or if the root has no
        /// rdf:RDF child.
        /// </summary>
        public static void Merge(PdfDocument document, FacturXXmpOptions options)
        {
            if (document == null) throw new ArgumentNullException(nameof(document));
            if (options == null) throw new ArgumentNullException(nameof(options));

            var xmp = ReadOrCreateXmp(document, out PdfDictionary? existingMetadata);

            XNamespace rdf = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
            XNamespace pdfaId = "http://www.aiim.org/pdfa/ns/id/";
            XNamespace pdfaExt = "http://www.aiim.org/pdfa/ns/extension/";
            XNamespace pdfaSch = "http://www.aiim.org/pdfa/ns/schema#";
            XNamespace pdfaProp = "http://www.aiim.org/pdfa/ns/property#";
            XNamespace fx = "urn:factur-x:pdfa:CrossIndustryDocument:invoice:1p0#";

            // rdf:RDF must be a direct child of the root; if it sits deeper, Merge throws.
            var rdfRoot = xmp.Root!.Element(rdf + "RDF")
                ?? throw new InvalidOperationException("XMP sans rdf:RDF");

            // A Description counts as the identification block when it declares xmlns:pdfaid
            // itself; its part and conformance values are then left as they are.
            if (!rdfRoot.Elements(rdf + "Description").Any(d => d.Attribute(XNamespace.Xmlns + "pdfaid") != null))
            {
                rdfRoot.Add(new XElement(rdf + "Description",
                    new XAttribute(XNamespace.Xmlns + "pdfaid", pdfaId),
                    new XElement(pdfaId + "part", "3"),
                    new XElement(pdfaId + "conformance", options.PdfAConformance)));
            }

            // Any pdfaSchema:schema under rdf:RDF whose text contains "Factur-X" counts as
            // present; the text added below passes this test.
            if (!rdfRoot.Descendants(pdfaSch + "schema").Any(s => s.Value.Contains("Factur-X")))
            {
                rdfRoot.Add(
                    new XElement(rdf + "Description",
                        new XAttribute(XNamespace.Xmlns + "pdfaExtension", pdfaExt),
                        new XAttribute(XNamespace.Xmlns + "pdfaSchema", pdfaSch),
                        new XAttribute(XNamespace.Xmlns + "pdfaProperty", pdfaProp),
                        new XElement(pdfaExt + "schemas",
                            new XElement(rdf + "Bag",
                                new XElement(rdf + "li",
                                    new XAttribute(rdf + "parseType", "Resource"),
                                    new XElement(pdfaSch + "schema", "Factur-X PDFA Extension Schema"),
                                    new XElement(pdfaSch + "namespaceURI", fx.NamespaceName),
                                    new XElement(pdfaSch + "prefix", "fx"),
                                    new XElement(pdfaSch + "property",
                                        new XElement(rdf + "Seq",
                                            CreateProperty(rdf, pdfaProp, "DocumentType", "Text", "external", "Type of the electronic document (INVOICE)"),
                                            CreateProperty(rdf, pdfaProp, "DocumentFileName", "Text", "external", "Name of the embedded XML invoice file"),
                                            CreateProperty(rdf, pdfaProp, "Version", "Text", "external", "Factur-X version of the embedded XML"),
                                            CreateProperty(rdf, pdfaProp, "ConformanceLevel", "Text", "external", "Factur-X conformance level of the embedded XML"))))))));
            }

            // The fx values go into the first Description that declares xmlns:fx, or into a new
            // one appended at the end.
            var desc = rdfRoot.Elements(rdf + "Description")
                              .FirstOrDefault(d => d.Attribute(XNamespace.Xmlns + "fx") != null);
            if (desc == null)
            {
                desc = new XElement(rdf + "Description", new XAttribute(XNamespace.Xmlns + "fx", fx));
                rdfRoot.Add(desc);
            }

            SetOrReplace(desc, fx + "DocumentType", "INVOICE");
            SetOrReplace(desc, fx + "DocumentFileName", options.XmlFileName);
            SetOrReplace(desc, fx + "Version", options.Version);
            SetOrReplace(desc, fx + "ConformanceLevel", options.ConformanceLevel);

            WriteBackXmp(document, xmp, existingMetadata);
        }

        /// <summary>
        /// Builds one rdf:li of the property sequence; parseType Resource makes its children the
        /// fields of one resource.
        /// </summary>
        private static XElement CreateProperty(XNamespace rdf, XNamespace pdfaProp, string name,
            string valueType = "Text", string category = "external", string description = "") =>
            new XElement(rdf + "li",
                new XAttribute(rdf + "parseType", "Resource"),
                new XElement(pdfaProp + "name", name),
                new XElement(pdfaProp + "valueType", valueType),
                new XElement(pdfaProp + "category", category),
                new XElement(pdfaProp + "description", description));

        /// <summary>
        /// Removes only the first match and appends the new element last, so the element order
        /// changes on each update.
        /// </summary>
        private static void SetOrReplace(XElement parent, XName name, string value)
        {
            parent.Element(name)?.Remove();
            parent.Add(new XElement(name, value));
        }

        /// <summary>
        /// When no XMP can be read, it returns the skeleton and leaves existingMetadata null, which
        /// makes WriteBackXmp create a new /Metadata object.
        /// </summary>
        internal static XDocument ReadOrCreateXmp(PdfDocument document, out PdfDictionary? existingMetadata)
        {
            existingMetadata = null;

            XDocument? existing = GetXmp(document, out PdfDictionary? metaDict);
            if (existing != null)
            {
                existingMetadata = metaDict;
                return existing;
            }

            XNamespace xNs = "adobe:ns:meta/";
            XNamespace rdfNs = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
            return new XDocument(
                new XElement(xNs + "xmpmeta",
                    new XAttribute(XNamespace.Xmlns + "x", xNs),
                    new XElement(rdfNs + "RDF",
                        new XAttribute(XNamespace.Xmlns + "rdf", rdfNs))));
        }

        private static void WriteBackXmp(PdfDocument document, XDocument xmpDoc, PdfDictionary? existingMetadata)
        {
            // XDocument.ToString leaves out the XML declaration, so the declaration is prepended
            // when the packet has one.
            string xmpText = xmpDoc.Declaration == null
                ? xmpDoc.ToString(SaveOptions.DisableFormatting)
                : xmpDoc.Declaration + xmpDoc.ToString(SaveOptions.DisableFormatting);

            byte[] bytes = Encoding.UTF8.GetBytes(xmpText);

            // Replacing the stream bytes in place keeps the catalog's existing reference valid.
            if (existingMetadata != null)
            {
                if (existingMetadata.Stream == null)
                    existingMetadata.CreateStream(bytes);
                else
                    existingMetadata.Stream.Value = bytes;
            }
            else
            {
                var metaDict = new PdfDictionary(document);
                metaDict.Elements["/Type"] = new PdfName("/Metadata");
                metaDict.Elements["/Subtype"] = new PdfName("/XML");
                metaDict.CreateStream(bytes);
                document.Internals.AddObject(metaDict);

                document.Internals.Catalog.Elements["/Metadata"] = metaDict.Reference;
            }
        }

        internal static XDocument? GetXmp(PdfDocument document, out PdfDictionary? existingMetadata)
        {
            // /Metadata may be an indirect reference or an inline dictionary; any other item
            // leaves metadataDict null.
            PdfItem? metadataRef = document.Internals.Catalog.Elements["/Metadata"];
            PdfDictionary? metadataDict = null;

            if (metadataRef is PdfReference r)
            {
                metadataDict = r.Value as PdfDictionary;
            }
            else if (metadataRef is PdfDictionary d)
            {
                metadataDict = d;
            }

            byte[]? bytes = metadataDict?.Stream?.Value;

            // An empty stream and bytes that XDocument.Parse rejects both give null, which callers
            // treat as having no XMP.
            if (bytes != null && bytes.Length > 0)
            {
                try
                {
                    existingMetadata = metadataDict;
                    return XDocument.Parse(Encoding.UTF8.GetString(bytes));
                }
                catch
                {
                    existingMetadata = null;
                    return null;
                }
            }

            existingMetadata = null;
            return null;
        }

        /// <summary>
        /// Reads the first pdfaid:part among the Description children of rdf:RDF. Only the exact
        /// text "3" gives true; a null document, a missing part or "2" gives false.
        /// </summary>
        internal static bool IsPDFA3(XDocument? xmpDoc)
        {
            if (xmpDoc == null) return false;
            XNamespace rdf = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
            XNamespace pdfaId = "http://www.aiim.org/pdfa/ns/id/";
            string? part = xmpDoc.Root
                ?.Element(rdf + "RDF")
                ?.Elements(rdf + "Description")
                .Elements(pdfaId + "part")
                .FirstOrDefault()
                ?.Value;
            return part == "3";
        }

        internal static bool IsPDFA3(PdfDocument pdfDocument) => IsPDFA3(GetXmp(pdfDocument, out _));
    }
}

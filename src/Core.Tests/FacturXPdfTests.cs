/*
 * Builds Factur-X PDFs with FacturXService from a one-page blank PDF and the Basic invoice XML. It
 * reads them back with PdfSharpCore and FacturXPdfExtractor. The tests check PDF/A-3 detection,
 * the byte-exact extracted XML, the MD5 checksum of the embedded file, and the Factur-X XMP
 * entries. They also check that rebuilding adds no duplicate metadata, that existing attachments
 * are kept, and that extraction refuses PDFs without an attachment.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.Advanced;
using PdfSharpCore.Pdf.IO;
using sellaRex.FacturX.Merge;
using sellaRex.FacturX.Merge.Helpers;
using Xunit;

namespace sellaRex.FacturX.Core.Tests;

public class FacturXPdfTests
{
    private static readonly byte[] InvoiceXml = File.ReadAllBytes(CiiModelTests.ValidBasicInvoice);
    private static readonly XNamespace Rdf = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
    private static readonly XNamespace Fx = "urn:factur-x:pdfa:CrossIndustryDocument:invoice:1p0#";

    private static byte[] PlainPdf()
    {
        using var document = new PdfDocument();
        document.AddPage();
        using var output = new MemoryStream();
        document.Save(output);
        return output.ToArray();
    }

    /// <summary>
    /// Follows the catalog's /Metadata reference to its stream and parses the unfiltered bytes as
    /// UTF-8 XML.
    /// </summary>
    private static XDocument Xmp(byte[] pdf)
    {
        using var document = PdfReader.Open(new MemoryStream(pdf), PdfDocumentOpenMode.ReadOnly);
        var metadata = (PdfDictionary)((PdfReference)document.Internals.Catalog.Elements["/Metadata"]).Value;
        return XDocument.Parse(Encoding.UTF8.GetString(metadata.Stream.UnfilteredValue));
    }

    [Fact]
    public async Task BuiltFacturXCarriesTheXmlAndItsPdfA3Metadata()
    {
        var service = new FacturXService();
        var facturX = service.BuildFacturX(PlainPdf(), InvoiceXml);

        Assert.True(service.IsPDFA3(facturX));
        Assert.Equal(InvoiceXml, (await new FacturXPdfExtractor().Extract(BinaryData.FromBytes(facturX))).ToArray());
        using (var document = PdfReader.Open(new MemoryStream(facturX), PdfDocumentOpenMode.ReadOnly))
        {
            var filespec = (PdfDictionary)((PdfReference)document.Internals.Catalog.Elements.GetArray("/AF")!.Elements[0]).Value;
            var embeddedFile = (PdfDictionary)((PdfReference)filespec.Elements.GetDictionary("/EF")!.Elements["/F"]).Value;
            var checksum = embeddedFile.Elements.GetDictionary("/Params")!.Elements.GetString("/CheckSum");
            // The /CheckSum string carries one raw byte per character, so mapping each char to a
            // byte must equal the MD5 of the XML.
            Assert.Equal(System.Security.Cryptography.MD5.HashData(InvoiceXml), checksum.Select(c => (byte)c).ToArray());
        }

        var descriptions = Xmp(facturX).Root!.Element(Rdf + "RDF")!.Elements(Rdf + "Description").ToArray();
        var fx = descriptions.Single(d => d.Element(Fx + "DocumentType") != null);
        Assert.Equal(("INVOICE", "factur-x.xml", "1.0", "EXTENDED"),
            (fx.Element(Fx + "DocumentType")!.Value, fx.Element(Fx + "DocumentFileName")!.Value, fx.Element(Fx + "Version")!.Value, fx.Element(Fx + "ConformanceLevel")!.Value));

        // Building again from an already built Factur-X must keep the same number of
        // rdf:Description entries. It must hold exactly one pdfaid and one pdfaExtension schema,
        // so rebuilding adds no duplicates.
        var rebuilt = Xmp(service.BuildFacturX(facturX, InvoiceXml)).Root!.Element(Rdf + "RDF")!.Elements(Rdf + "Description").ToArray();
        Assert.Equal(descriptions.Length, rebuilt.Length);
        Assert.Single(rebuilt, d => d.Attribute(XNamespace.Xmlns + "pdfaid") != null);
        Assert.Single(rebuilt, d => d.Attribute(XNamespace.Xmlns + "pdfaExtension") != null);
    }

    [Fact]
    public async Task AttachedXmlComesBackWithoutMakingThePdfA3()
    {
        var service = new FacturXService();
        var plain = PlainPdf();
        Assert.False(service.IsPDFA3(plain));

        var attached = service.AttachXmlToPDF(plain, InvoiceXml);
        // AttachXmlToPDF only embeds the XML, so the result still fails IsPDFA3.
        Assert.False(service.IsPDFA3(attached));
        using var extracted = await new FacturXPdfExtractor().Extract(new MemoryStream(attached));
        Assert.Equal(InvoiceXml, ((MemoryStream)extracted).ToArray());
    }

    [Fact]
    public void BuildingKeepsTheFilesAlreadyEmbeddedInThePdf()
    {
        using var notes = PdfReader.Open(new MemoryStream(PlainPdf()), PdfDocumentOpenMode.Modify);
        PdfEmbedding.AttachXml(notes, Encoding.UTF8.GetBytes("<notes/>"), "notes.xml");
        using var saved = new MemoryStream();
        notes.Save(saved);

        var facturX = new FacturXService().BuildFacturX(saved.ToArray(), InvoiceXml);

        using var document = PdfReader.Open(new MemoryStream(facturX), PdfDocumentOpenMode.ReadOnly);
        var names = document.Internals.Catalog.Elements.GetDictionary("/Names")!.Elements.GetDictionary("/EmbeddedFiles")!.Elements.GetArray("/Names")!;
        // The names array alternates names and file references. Taking only the PdfString items
        // shows that notes.xml stays first and factur-x.xml is appended.
        Assert.Equal(["notes.xml", "factur-x.xml"], names.Elements.OfType<PdfString>().Select(name => name.Value));
    }

    [Fact]
    public async Task ExtractorGivesBackEachPdfsOwnXmlAndRefusesPdfsWithout()
    {
        var service = new FacturXService();
        var extractor = new FacturXPdfExtractor();
        var otherXml = File.ReadAllBytes(CdarSerializerTests.ValidCdar);
        var first = service.BuildFacturX(PlainPdf(), InvoiceXml);
        var second = service.BuildFacturX(PlainPdf(), otherXml);

        Assert.Equal(otherXml, (await extractor.Extract(BinaryData.FromBytes(second))).ToArray());
        Assert.Equal(InvoiceXml, (await extractor.Extract(BinaryData.FromBytes(first))).ToArray());

        // A PDF with no attachment throws InvalidOperationException with this exact message. An
        // empty XML array is refused with ArgumentException.
        var missing = await Assert.ThrowsAsync<InvalidOperationException>(() => extractor.Extract(new MemoryStream(PlainPdf())));
        Assert.Equal("The given Pdf has no attachment, or it has no content", missing.Message);
        Assert.Throws<ArgumentException>(() => service.AttachXmlToPDF(PlainPdf(), []));
    }
}

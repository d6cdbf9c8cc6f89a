/*
 * Turns PDF bytes and CII XML bytes into new PDF bytes. Each method loads the PDF in modify mode
 * from a memory stream, applies the PdfEmbedding or FacturXXmpMerger helpers, and writes the
 * result to a fresh array. BuildFacturX embeds the XML and then updates the XMP metadata,
 * AttachXmlToPDF only embeds it, and IsPDFA3 only reads the XMP part value.
 */
using sellaRex.FacturX.Merge.Helpers;
using PdfSharpCore.Pdf.IO;
using System.IO;

namespace sellaRex.FacturX.Merge;

public class FacturXService : IFacturXService
{
    public byte[] BuildFacturX(byte[] pdfDocumentBytes, byte[] ciiXmlBytes)
    {
        using var inStream = new MemoryStream(pdfDocumentBytes);
        using var document = PdfReader.Open(inStream, PdfDocumentOpenMode.Modify);

        // 1. Embarque du XML
        PdfEmbedding.AttachXml(document, ciiXmlBytes, "factur-x.xml", "/text/xml");

        // 2. Mise à jour XMP
        FacturXXmpMerger.Merge(document, new FacturXXmpOptions(
            conformanceLevel: "EXTENDED",
            version: "1.0",
            xmlFileName: "factur-x.xml",
            pdfAConformance: "B"));

        // 3. Sauvegarde
        using var outStream = new MemoryStream();
        document.Save(outStream);
        return outStream.ToArray();
    }

    public byte[] AttachXmlToPDF(byte[] pdfDocumentBytes, byte[] ciiXmlBytes)
    {
        using var inStream = new MemoryStream(pdfDocumentBytes);
        using var document = PdfReader.Open(inStream, PdfDocumentOpenMode.Modify);

        PdfEmbedding.AttachXml(document, ciiXmlBytes, "factur-x.xml", "/text/xml");

        using var outStream = new MemoryStream();
        document.Save(outStream);
        return outStream.ToArray();
    }

    public bool IsPDFA3(byte[] pdfDocumentBytes)
    {
        using var inStream = new MemoryStream(pdfDocumentBytes);
        using var document = PdfReader.Open(inStream, PdfDocumentOpenMode.Modify);
        return FacturXXmpMerger.IsPDFA3(document);
    }
}

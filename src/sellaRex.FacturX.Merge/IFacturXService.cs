/*
 * Contract for building Factur-X PDFs, attaching XML to a PDF and checking the PDF/A part.
 */
namespace sellaRex.FacturX.Merge
{
    public interface IFacturXService
    {
        byte[] BuildFacturX(byte[] pdfDocumentBytes, byte[] ciiXmlBytes);
        byte[] AttachXmlToPDF(byte[] pdfDocumentBytes, byte[] ciiXmlBytes);
        bool IsPDFA3(byte[] pdfDocumentBytes);
    }
}

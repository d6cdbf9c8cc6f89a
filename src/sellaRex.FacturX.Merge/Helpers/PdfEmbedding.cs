/*
 * Embeds a byte array as an attached file in a PDF and links it from the catalog in two places.
 * AttachXml builds an /EmbeddedFile stream with /Params and wraps it in a /Filespec. It appends
 * the file spec reference to the catalog /AF array. It then adds a name and reference pair under
 * /Names and /EmbeddedFiles, creating each missing level on the way.
 */
using PdfSharpCore.Pdf;
using System;
using System.Globalization;

namespace sellaRex.FacturX.Merge.Helpers
{
    public static class PdfEmbedding
    {
        /// <summary>
        /// Throws for a null document, null or empty bytes, or a blank file name. Two calls with
        /// the same name add two separate attachments.
        /// </summary>
        public static void AttachXml(PdfDocument document, byte[] xmlBytes, string fileName, string mimeType = "/text/xml")
        {
            if (document == null) throw new ArgumentNullException(nameof(document));
            if (xmlBytes == null || xmlBytes.Length == 0) throw new ArgumentException("XML vide", nameof(xmlBytes));
            if (string.IsNullOrWhiteSpace(fileName)) throw new ArgumentException(nameof(fileName));

            var embeddedFileDict = new PdfDictionary(document);
            embeddedFileDict.Elements["/Type"] = new PdfName("/EmbeddedFile");
            embeddedFileDict.Elements["/Subtype"] = new PdfName(mimeType);

            var paramsDict = new PdfDictionary(document);
            // /CheckSum holds the 16-byte MD5 string from Utils, and /ModDate is the UTC time in
            // the form D:yyyyMMddHHmmss followed by +00'00'.
            paramsDict.Elements["/CheckSum"] = new PdfString(Utils.CalculateChecksum(xmlBytes), PdfStringEncoding.RawEncoding);
            paramsDict.Elements["/ModDate"] = new PdfString("D:" + DateTime.UtcNow.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + "+00'00'");
            paramsDict.Elements["/Size"] = new PdfInteger(xmlBytes.Length);
            embeddedFileDict.Elements["/Params"] = paramsDict;

            embeddedFileDict.CreateStream(xmlBytes);
            // Registering the stream as an indirect object gives it the Reference that both /EF
            // entries point to.
            document.Internals.AddObject(embeddedFileDict);
            var streamRef = embeddedFileDict.Reference;

            var filespecDict = new PdfDictionary(document);
            filespecDict.Elements["/Type"] = new PdfName("/Filespec");
            filespecDict.Elements["/F"] = new PdfString(fileName);
            filespecDict.Elements["/UF"] = new PdfString(fileName);
            filespecDict.Elements["/AFRelationship"] = new PdfName("/Data");
            filespecDict.Elements["/Subtype"] = new PdfName("/text/xml");

            var efDict = new PdfDictionary(document);
            efDict.Elements["/F"] = streamRef;
            efDict.Elements["/UF"] = streamRef;
            filespecDict.Elements["/EF"] = efDict;

            document.Internals.AddObject(filespecDict);
            var filespecRef = filespecDict.Reference;

            var catalog = document.Internals.Catalog;

            // An existing /AF array is reused; when the catalog has none, the new array is stored
            // in the catalog before the reference is appended.
            var afArray = catalog.Elements.GetArray("/AF")
                          ?? new PdfArray(document);

            if (catalog.Elements["/AF"] == null)
                catalog.Elements["/AF"] = afArray;

            afArray.Elements.Add(filespecRef);

            // Missing /Names and /EmbeddedFiles dictionaries are created as indirect objects and
            // linked by reference.
            var namesDict = catalog.Elements.GetDictionary("/Names");
            if (namesDict == null)
            {
                namesDict = new PdfDictionary(document);
                document.Internals.AddObject(namesDict);
                catalog.Elements["/Names"] = namesDict.Reference;
            }

            var embedded = namesDict.Elements.GetDictionary("/EmbeddedFiles");
            if (embedded == null)
            {
                embedded = new PdfDictionary(document);
                document.Internals.AddObject(embedded);
                namesDict.Elements["/EmbeddedFiles"] = embedded.Reference;
            }

            var namesArray = embedded.Elements.GetArray("/Names");
            if (namesArray == null)
            {
                namesArray = new PdfArray(document);
                embedded.Elements["/Names"] = namesArray;
            }

            // The /Names array alternates keys and values, so the file name and the file spec
            // reference are appended at the end as one pair.
            namesArray.Elements.Add(new PdfString(fileName));
            namesArray.Elements.Add(filespecRef);
        }
    }
}

/*
 * Pulls the embedded Factur-X XML out of a PDF. Both public overloads feed a stream into one
 * synchronous reader and wrap the resulting bytes. The reader collects file specifications from
 * the catalog's embedded-files name array and then from /AF. It picks the first one named
 * factur-x.xml whose embedded stream is non-empty, and throws when none qualifies.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.Advanced;
using PdfSharpCore.Pdf.IO;
using sellaRex.FacturX.Core.Validator;

namespace sellaRex.FacturX.Core
{
    /// <summary>
    /// Reads the factur-x.xml file embedded in a Factur-X PDF (catalog /Names/EmbeddedFiles, else /AF).
    /// </summary>
    public class FacturXPdfExtractor : IFacturXPdfExtractor
    {
        private const string FacturXFileName = "factur-x.xml";

        /// <inheritdoc />
        public Task<Stream> Extract(Stream pdf)
        {
            // The work runs synchronously and is wrapped in a completed task. The caller owns the
            // returned MemoryStream, which holds the whole XML in memory.
            return Task.FromResult<Stream>(new MemoryStream(ReadFacturXXml(pdf)));
        }

        /// <inheritdoc />
        public Task<BinaryData> Extract(BinaryData pdf)
        {
            // The temporary stream is disposed on return, after the bytes have already been copied
            // into the new BinaryData.
            using var stream = pdf.ToStream();
            return Task.FromResult(BinaryData.FromBytes(ReadFacturXXml(stream)));
        }

        private static byte[] ReadFacturXXml(Stream pdf)
        {
            // The document is disposed when the method ends. The extracted byte array stays valid
            // after that.
            using var document = PdfReader.Open(pdf, PdfDocumentOpenMode.ReadOnly);
            var catalog = document.Internals.Catalog;

            // The null-conditional chain yields null if /Names, /EmbeddedFiles or its /Names array
            // is missing, and the code then falls back to /AF alone.
            var names = catalog.Elements.GetDictionary("/Names")?.Elements.GetDictionary("/EmbeddedFiles")?.Elements.GetArray("/Names");
            // The name array alternates keys and values, so only odd indices are file specs. For
            // example, [(a) ref1 (b) ref2] gives ref1 and ref2. Indirect references are resolved
            // to dictionaries, and anything else becomes null.
            var fileSpecs = (names?.Elements.Where((_, i) => i % 2 == 1) ?? Enumerable.Empty<PdfItem>())
                .Concat(catalog.Elements.GetArray("/AF")?.Elements ?? Enumerable.Empty<PdfItem>())
                .Select(item => (item as PdfReference)?.Value as PdfDictionary ?? item as PdfDictionary);

            // Entries are filtered lazily, so the search stops at the first match. Names are
            // compared exactly and case-sensitively. Because embedded-files entries come before
            // /AF entries, they win, and a match with an empty stream is skipped in favour of the
            // next candidate.
            var content = fileSpecs
                .Where(spec => spec != null && (spec.Elements.GetString("/UF") == FacturXFileName || spec.Elements.GetString("/F") == FacturXFileName))
                .Select(spec => spec.Elements.GetDictionary("/EF")?.Elements.GetDictionary("/F")?.Stream?.UnfilteredValue)
                .FirstOrDefault(bytes => bytes is { Length: > 0 });

            // Reaching this point means no candidate had content, so the message of the
            // NoAttachmentFound validation error is raised as an InvalidOperationException.
            return content ?? throw new InvalidOperationException(
                FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.NoAttachmentFound).Message);
        }
    }
}

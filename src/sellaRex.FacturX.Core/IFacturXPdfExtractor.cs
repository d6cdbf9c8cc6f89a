using System;
using System.IO;
using System.Threading.Tasks;

namespace sellaRex.FacturX.Core
{
    public interface IFacturXPdfExtractor
    {
        /// <summary>
        /// Extracts the XML embedded inside a PDF file.
        /// </summary>
        /// <param name="pdf">The PDF stream</param>
        Task<Stream> Extract(Stream pdf);
        /// <summary>
        /// Extracts the embedded XML from PDF bytes held in memory.
        /// </summary>
        Task<BinaryData> Extract(BinaryData pdf);
    }
}

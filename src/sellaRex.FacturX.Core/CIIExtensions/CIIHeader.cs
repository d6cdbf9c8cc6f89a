namespace sellaRex.FacturX.Core.CIIExtensions
{
    using System;
    using System.Globalization;
    using System.Linq;

    using sellaRex.FacturX.Core.D22B;

    /// <summary>
    /// Class CIIHeader.
    /// </summary>
    public class CIIHeader
    {
        /// <summary>
        /// The processing instruction value
        /// </summary>
        private const string ProcessingInstructionNoteSubject = "BAR";

        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        /// <value>The number.</value>
        public string Number { get; private set; }

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>The date.</value>
        public DateTime Date { get; private set; }

        /// <summary>
        /// Gets or sets the type of the invoice.
        /// </summary>
        /// <value>The type of the invoice.</value>
        public InvoiceTypeCode InvoiceType { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CIIHeader"/> class.
        /// </summary>
        /// <param name="node">The node.</param>
        internal CIIHeader(ExchangedDocumentType node)
        {
            // Number, date and type are required. Unlike the optional fields elsewhere, a missing
            // node or a date not in yyyyMMdd form throws here.
            Number = node.ID.Value;
            Date = DateTime.ParseExact(
                ((DateTimeTypeDateTimeString)node.IssueDateTime.Item).Value,
                "yyyyMMdd",
                CultureInfo.InvariantCulture);
            // Casting an int to an enum does not check it, so a code missing from InvoiceTypeCode
            // is still accepted as its raw number.
            InvoiceType = (InvoiceTypeCode)int.Parse(node.TypeCode.Value, CultureInfo.InvariantCulture);

            // This is null when no note carries subject code BAR, which leaves both properties
            // below null.
            var processingInstruction = GetNoteTypeForProcessingInstruction(node);

            ProcessingInstructionSubjectCode = processingInstruction?.Code;
            ProcessingInstructionValue = processingInstruction?.Value;
        }

        /// <summary>
        /// Gets the processing instruction code.
        /// </summary>
        /// <value>The processing instruction code.</value>
        public CIIProcessingInstruction ProcessingInstructionCode => GetProcessingInstruction();

        /// <summary>
        /// Gets the processing instruction subject code.
        /// </summary>
        /// <value>The processing instruction subject code.</value>
        public string? ProcessingInstructionSubjectCode { get; private set; }

        /// <summary>
        /// Gets the processing instruction value.
        /// </summary>
        /// <value>The processing instruction value.</value>
        public string? ProcessingInstructionValue { get; private set; }

        /// <summary>
        /// Gets the processing instruction.
        /// </summary>
        /// <returns>CIIProcessingInstruction.</returns>
        private CIIProcessingInstruction GetProcessingInstruction()
        {
            // This is recomputed on every read of ProcessingInstructionCode. The match is exact
            // and case-sensitive, so null or any other text gives Unknown.
            switch (ProcessingInstructionValue)
            {
                case "B2B":
                    return CIIProcessingInstruction.B2B;
                case "B2C":
                    return CIIProcessingInstruction.B2C;
                case "B2BINT":
                    return CIIProcessingInstruction.B2BINT;
                case "OUTOFSCOPE":
                    return CIIProcessingInstruction.OUTOFSCOPE;
                case "ARCHIVEONLY":
                    return CIIProcessingInstruction.ARCHIVEONLY;
                default:
                    return CIIProcessingInstruction.Unknown;
            }
        }

        /// <summary>
        /// Gets the note type for processing instruction.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>ProcessInstruction.</returns>
        private static ProcessInstruction? GetNoteTypeForProcessingInstruction(ExchangedDocumentType node)
        {
            // Picks the first note in which any subject code equals BAR.
            var note = Array.Find(
                node.IncludedNote ?? Array.Empty<NoteType>(),
                d => Array.Exists(
                    d.SubjectCode ?? Array.Empty<CodeType>(),
                    (CodeType s) => s.Value == ProcessingInstructionNoteSubject));

            // The closure captures idx. Where records the position of the first BAR subject code,
            // and Select then reads Content at that same position. This works because the lazy
            // query evaluates Where and Select element by element.
            int idx = -1;
            return note?.SubjectCode?
                .Where((s, i) =>
                {
                    // Once idx is set, later BAR codes are rejected, so at most one instruction
                    // comes out. Example: subject codes [X, BAR] with contents [a, b] give ("BAR",
                    // "b").
                    if (idx == -1 && s.Value == ProcessingInstructionNoteSubject)
                    {
                        idx = i;
                        return true;
                    }

                    return false;
                })
                .Select(x => new ProcessInstruction(x.Value, note?.Content?[idx]?.Value))
                .FirstOrDefault();
        }

        /// <summary>
        /// Class ProcessInstruction.
        /// </summary>
        private class ProcessInstruction
        {
            /// <summary>
            /// Gets the code.
            /// </summary>
            /// <value>The code.</value>
            public string Code { get; }

            /// <summary>
            /// Gets the value.
            /// </summary>
            /// <value>The value.</value>
            public string? Value { get; }

            /// <summary>
            /// Initializes a new instance of the <see cref="ProcessInstruction"/> class.
            /// </summary>
            /// <param name="code">The code.</param>
            /// <param name="value">The value.</param>
            public ProcessInstruction(string code, string? value)
            {
                Code = code;
                Value = value;
            }
        }
    }
}

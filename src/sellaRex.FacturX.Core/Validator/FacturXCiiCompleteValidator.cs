/*
 * Produces one validation result for a CII invoice payload by combining failures already found in
 * the PDF with structural and functional checks of the XML. The primary overload seeds the result
 * from the PDF failures and rewinds the stream. It then runs the structural validator with the
 * seller and buyer addressing-line callbacks, rewinds again, and runs the functional validator,
 * merging each result in turn. Both validators always run, whatever the earlier steps report. The
 * shorter overloads fix treatReportsAsErrors to true, and the multilingual variants validate in
 * English and convert each failure into both languages.
 */
using sellaRex.FacturX.Core.FunctionalValidator;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

#nullable enable

namespace sellaRex.FacturX.Core.Validator
{
    /// <inheritdoc cref="IFacturXCiiCompleteValidator" />
    internal sealed class FacturXCiiCompleteValidator : IFacturXCiiCompleteValidator
    {
        /// <summary>
        /// Injected collaborators are checked for null once in the constructor, so every validation
        /// method can call them without further checks.
        /// </summary>
        private readonly IFacturXValidator _structuralValidator;
        private readonly IFacturXFunctionalValidator _functionalValidator;

        public FacturXCiiCompleteValidator(
            IFacturXValidator structuralValidator,
            IFacturXFunctionalValidator functionalValidator
        )
        {
            _structuralValidator = structuralValidator ?? throw new ArgumentNullException(nameof(structuralValidator));
            _functionalValidator = functionalValidator ?? throw new ArgumentNullException(nameof(functionalValidator));
        }

        /// <inheritdoc />
        public async Task<FacturXValidationResult> ValidateFacturXCii(
            Stream ciiPayload,
            FacturXValidationFailure[] pdfValidationFailures,
            Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXSellerValidationResult>>? sellerAddressinglineValidator,
            Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXBuyerValidationResult>>? buyerAddressinglineValidator,
            bool includeErrorDetails = false,
            FacturXValidationErrors.Language language = FacturXValidationErrors.Language.EN,
            CancellationToken cancellationToken = default)
        {
            // Forwards with treatReportsAsErrors set to true; only the longer overload lets a
            // caller choose false.
            return await ValidateFacturXCii(
                ciiPayload,
                pdfValidationFailures,
                sellerAddressinglineValidator,
                buyerAddressinglineValidator,
                includeErrorDetails,
                language,
                treatReportsAsErrors: true,
                cancellationToken: cancellationToken
            );
        }

        /// <inheritdoc />
        public async Task<FacturXValidationResult> ValidateFacturXCii(
            Stream ciiPayload,
            FacturXValidationFailure[] pdfValidationFailures,
            Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXSellerValidationResult>>? sellerAddressinglineValidator,
            Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXBuyerValidationResult>>? buyerAddressinglineValidator,
            bool includeErrorDetails,
            FacturXValidationErrors.Language language,
            bool treatReportsAsErrors,
            CancellationToken cancellationToken = default)
        {
            // Only the payload is mandatory. Null callbacks get defaults below, and a null
            // pdfValidationFailures array is accepted because the property pattern on the next
            // statement is false for null.
            if (ciiPayload == null) throw new ArgumentNullException(nameof(ciiPayload));
            // Null callbacks become static lambdas that always report success, so the structural
            // validator can invoke them unconditionally.
            sellerAddressinglineValidator ??= static (_, _, _) => Task.FromResult(FacturXSellerValidationResult.Success);
            buyerAddressinglineValidator ??= static (_, _, _) => Task.FromResult(FacturXBuyerValidationResult.Success);

            // A null or empty PDF failure array starts from Valid(). Any other array seeds the
            // result through FromFailures, and the later results are merged onto it.
            FacturXValidationResult combinedResult = pdfValidationFailures is { Length: > 0 }
                ? FacturXValidationResult.FromFailures(pdfValidationFailures)
                : FacturXValidationResult.Valid();

            // Rewound so structural validation reads from the start, whatever position the caller
            // left. Assigning Position needs a seekable stream and throws NotSupportedException
            // otherwise.
            ciiPayload.Position = 0;
            var structuralResult = await _structuralValidator.ValidateFacturXData(
                ciiPayload,
                sellerAddressinglineValidator,
                buyerAddressinglineValidator,
                language,
                cancellationToken
            );
            combinedResult = FacturXValidationResult.Merge(combinedResult, structuralResult);

            // Rewound again because the structural pass may have advanced the stream; without this
            // the functional validator would start wherever that pass stopped.
            ciiPayload.Position = 0;
            // Runs even when structural failures exist. It passes continueOnError as true and
            // forwards the caller's detail, language and report flags.
            var functionalResult = await _functionalValidator.ValidateFacturXData(
                ciiPayload,
                includeErrorDetails,
                language,
                continueOnError: true,
                treatReportsAsErrors: treatReportsAsErrors,
                cancellationToken
            );

            return FacturXValidationResult.Merge(combinedResult, functionalResult);
        }

        /// <inheritdoc />
        public async Task<FacturXValidationMultilingualResult> ValidateFacturXCiiMultilingual(
            Stream ciiPayload,
            FacturXValidationFailure[] pdfValidationFailures,
            Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXSellerValidationResult>>? sellerAddressinglineValidator = null,
            Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXBuyerValidationResult>>? buyerAddressinglineValidator = null,
            bool includeErrorDetails = false,
            CancellationToken cancellationToken = default)
        {
            // Delegates with treatReportsAsErrors set to true; callback defaults and null handling
            // happen in the primary ValidateFacturXCii overload.
            return await ValidateFacturXCiiMultilingual(
                ciiPayload,
                pdfValidationFailures,
                sellerAddressinglineValidator,
                buyerAddressinglineValidator,
                includeErrorDetails,
                treatReportsAsErrors: true,
                cancellationToken: cancellationToken
            );
        }

        /// <inheritdoc />
        public async Task<FacturXValidationMultilingualResult> ValidateFacturXCiiMultilingual(
            Stream ciiPayload,
            FacturXValidationFailure[] pdfValidationFailures,
            Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXSellerValidationResult>>? sellerAddressinglineValidator,
            Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXBuyerValidationResult>>? buyerAddressinglineValidator,
            bool includeErrorDetails,
            bool treatReportsAsErrors,
            CancellationToken cancellationToken = default)
        {
            if (ciiPayload == null) throw new ArgumentNullException(nameof(ciiPayload));
            ciiPayload.Position = 0;
            // Validation always runs in English so that ToMultilanguage below can look each
            // failure up by its English code and message. A failure whose message is not a
            // catalogue text, such as one built from parser output, cannot be matched. It ends up
            // with "Unknown error code" in both languages and null AFNOR messages, while its Code,
            // AfnorReasonCode and Details are kept.
            var result = await ValidateFacturXCii(
                ciiPayload,
                pdfValidationFailures,
                sellerAddressinglineValidator,
                buyerAddressinglineValidator,
                includeErrorDetails,
                language: FacturXValidationErrors.Language.EN,
                treatReportsAsErrors,
                cancellationToken: cancellationToken
            );

            return new FacturXValidationMultilingualResult(result.ValidationFailures.Select(failure => failure.ToMultilanguage(FacturXValidationErrors.Language.EN)).ToArray());
        }
    }
}

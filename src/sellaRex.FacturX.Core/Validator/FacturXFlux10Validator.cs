/*
 * Recognises and validates Flux 10 report XML. IsFlux10Document parses the whole stream to test
 * the root shape, then rewinds it. Validation runs an XSD check followed by the Flux 10 schematron
 * validator, rewinding the stream before each pass and merging both results; both passes always
 * run. The multilingual variant validates in English and converts each failure.
 */
using sellaRex.FacturX.Core.FunctionalValidator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

#nullable enable

namespace sellaRex.FacturX.Core.Validator
{
    /// <inheritdoc cref="IFacturXFlux10Validator" />
    internal sealed class FacturXFlux10Validator : IFacturXFlux10Validator
    {
        /// <summary>
        /// A Flux 10 document has an unqualified root element with this local name and at least one
        /// direct child named ReportDocument, in any namespace.
        /// </summary>
        private const string Flux10RootElementLocalName = "Report";
        private const string Flux10ReportDocumentLocalName = "ReportDocument";

        /// <inheritdoc />
        public string Flux10SchematronVersion => FacturXFlux10FunctionalValidator.SchematronVersion;

        /// <inheritdoc />
        public bool IsFlux10Document(Stream xmlPayload)
        {
            // A null stream throws, and so does a non-seekable one at the rewind below, which sits
            // outside the try. Errors raised while parsing make the method return false instead.
            if (xmlPayload == null) throw new ArgumentNullException(nameof(xmlPayload));
            xmlPayload.Position = 0;
            try
            {
                // XmlReader.Create with default settings leaves the stream open when the reader is
                // disposed, so the finally block can still rewind it.
                using var reader = XmlReader.Create(xmlPayload);
                var document = XElement.Load(reader);
                // Example: <Report><ReportDocument/></Report> gives true. The same document with
                // an xmlns on Report gives false because the root namespace must be empty. A
                // ReportDocument nested one level deeper also gives false, because Elements() sees
                // only direct children.
                return document.Name.NamespaceName.Length == 0
                    && document.Name.LocalName == Flux10RootElementLocalName
                    && document.Elements().Any(e => e.Name.LocalName == Flux10ReportDocumentLocalName);
            }
            catch
            {
                return false;
            }
            finally
            {
                // Runs on every path so the caller can read the payload again from the start.
                xmlPayload.Position = 0;
            }
        }

        /// <inheritdoc />
        public async Task<FacturXValidationResult> ValidateFacturXFlux10(
            Stream flux10Payload,
            bool includeErrorDetails = false,
            FacturXValidationErrors.Language language = FacturXValidationErrors.Language.EN,
            CancellationToken cancellationToken = default)
        {
            return await ValidateFacturXFlux10(flux10Payload, includeErrorDetails, language, treatReportsAsErrors: true, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<FacturXValidationResult> ValidateFacturXFlux10(
            Stream flux10Payload,
            bool includeErrorDetails,
            FacturXValidationErrors.Language language,
            bool treatReportsAsErrors,
            CancellationToken cancellationToken = default)
        {
            if (flux10Payload == null) throw new ArgumentNullException(nameof(flux10Payload));

            flux10Payload.Position = 0;
            // Cancellation is checked once here because the XSD pass below is synchronous and
            // takes no token; after that only the schematron validator receives it.
            cancellationToken.ThrowIfCancellationRequested();

            var xsdResult = ValidateFlux10Xsd(flux10Payload, language);
            flux10Payload.Position = 0;
            var schematronResult = await FacturXFlux10FunctionalValidator.Validate(
                flux10Payload,
                includeErrorDetails,
                language,
                treatReportsAsErrors,
                cancellationToken
            );

            return FacturXValidationResult.Merge(xsdResult, schematronResult);
        }

        /// <inheritdoc />
        public async Task<FacturXValidationMultilingualResult> ValidateFacturXFlux10Multilingual(
            Stream flux10Payload,
            bool includeErrorDetails = false,
            CancellationToken cancellationToken = default)
        {
            return await ValidateFacturXFlux10Multilingual(flux10Payload, includeErrorDetails, treatReportsAsErrors: true, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<FacturXValidationMultilingualResult> ValidateFacturXFlux10Multilingual(
            Stream flux10Payload,
            bool includeErrorDetails,
            bool treatReportsAsErrors,
            CancellationToken cancellationToken = default)
        {
            if (flux10Payload == null) throw new ArgumentNullException(nameof(flux10Payload));
            flux10Payload.Position = 0;
            var result = await ValidateFacturXFlux10(flux10Payload, includeErrorDetails, FacturXValidationErrors.Language.EN, treatReportsAsErrors, cancellationToken);

            return new FacturXValidationMultilingualResult(
                result.ValidationFailures.Select(failure => failure.ToMultilanguage(FacturXValidationErrors.Language.EN)).ToArray()
            );
        }

        /// <summary>
        /// Each schema event becomes its own InvalidFormat failure with the catalogue code and
        /// message, and the event text goes in a one-entry Details dictionary keyed by a fresh
        /// GUID. If validation raises XmlException, the method instead returns one failure whose
        /// message is the parser text, with null details, and any events already collected are
        /// dropped.
        /// </summary>
        private static FacturXValidationResult ValidateFlux10Xsd(Stream flux10Payload, FacturXValidationErrors.Language language)
        {
            try
            {
                flux10Payload.Position = 0;
                var errors = new List<FacturXValidationFailure>();
                // Looked up once, outside the callback, and shared by every failure the callback
                // creates.
                var (code, message, afnorCode, afnorMessage) = FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.InvalidFormat, language);

                SchemaValidator.Validate(flux10Payload, (_, e) => errors.Add(new FacturXValidationFailure(
                        code,
                        message,
                        afnorCode,
                        afnorMessage,
                        new Dictionary<string, string> { { Guid.NewGuid().ToString(), e.Message } }
                    )), SchemaValidationFormat.Flux10
                );

                return FacturXValidationResult.FromFailures(errors.ToArray());
            }
            catch (XmlException e)
            {
                var (code, _, afnorCode, afnorMessage) = FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.InvalidFormat, language);
                // Because the catalogue message is replaced by the parser text, the multilingual
                // conversion cannot match this failure back to InvalidFormat.
                return FacturXValidationResult.FromFailure(code, e.Message, afnorCode, afnorMessage, null);
            }
        }
    }
}

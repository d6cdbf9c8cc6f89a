/*
 * Recognizes and validates acknowledgement (CDAR) documents held in a stream. IsCdarDocument
 * inspects the root element name or the guideline identifier and returns false instead of throwing
 * on bad XML. Validation first checks the document against the XSD, then runs the functional
 * checks, each from position zero, and merges both results. The multilingual entry point runs the
 * English validation and converts each failure. Every entry point sets Position, so the stream
 * must be seekable.
 */
#pragma warning disable CS8603

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;

namespace sellaRex.FacturX.Core.Validator;

internal sealed class FacturXCdarValidator : IFacturXCdarValidator
{
    /// <summary>
    /// Matched as an ordinal prefix, so any identifier that starts with this text, including longer
    /// ones, counts as CDAR.
    /// </summary>
    private const string CdarIdentifierPattern = "urn.cpro.gouv.fr:1p0:CDV:einvoicing";
    private const string CdarRootElementLocalName = "CrossDomainAcknowledgementAndResponse";

    public string CdarSchematronVersion => FunctionalValidator.FacturXCdarFunctionalValidator.SchematronVersion;
    
    /// <inheritdoc />
    public bool IsCdarDocument(Stream xmlPayload)
    {
        xmlPayload.Position = 0;
        try
        {
            using XmlReader reader = XmlReader.Create(xmlPayload);
            XElement root = XElement.Load(reader);

            // Check root element name
            if (root.Name.LocalName == CdarRootElementLocalName)
            {
                return true;
            }

            XNamespace ram = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100";

            // Check GuidelineSpecifiedDocumentContextParameter value
            XElement? context = root.Descendants(ram + "GuidelineSpecifiedDocumentContextParameter")
                                            .FirstOrDefault();
            string? id = context?.Elements(ram + "ID")
                                .FirstOrDefault()?.Value;

            // Falls back to the guideline identifier, reading only the first context parameter and
            // its first ID.
            return !string.IsNullOrWhiteSpace(id) && id.StartsWith(CdarIdentifierPattern, StringComparison.Ordinal);
        }
        catch
        {
            // Any exception from parsing or querying, such as malformed XML, yields false. The
            // Position reset at the start sits outside the try block and still throws on a
            // non-seekable stream.
            return false; // Parsing error or unexpected structure
        }
        finally
        {
            // Runs on every exit, so the caller can reuse the stream from its start after the
            // check.
            xmlPayload.Position = 0;
        }
    }

    public async Task<FacturXValidationResult> ValidateFacturXCdar(Stream cdarPayload, bool includeErrorDetails = false, FacturXValidationErrors.Language language = FacturXValidationErrors.Language.EN, CancellationToken cancellationToken = default)
    {
        // This shorter overload treats reports as errors by default.
        return await ValidateFacturXCdar(cdarPayload, includeErrorDetails, language, treatReportsAsErrors: true, cancellationToken);
    }

    public async Task<FacturXValidationResult> ValidateFacturXCdar(Stream cdarPayload, bool includeErrorDetails, FacturXValidationErrors.Language language, bool treatReportsAsErrors, CancellationToken cancellationToken = default)
    {
        if (cdarPayload == null)
        {
            throw new ArgumentNullException(nameof(cdarPayload));
        }

        cdarPayload.Position = 0;

        // Both stages run whatever the XSD outcome, so a single document can produce failures from
        // each stage in the merged result.
        FacturXValidationResult xsdResult = await ValidateCdarXsd(cdarPayload, language, cancellationToken);

        // Rewinds again because XDocument.Load inside ValidateCdarXsd consumed the stream.
        cdarPayload.Position = 0;
        FacturXValidationResult functionalValidationResult = await FunctionalValidator.FacturXCdarFunctionalValidator.Validate(cdarPayload, includeErrorDetails, language, treatReportsAsErrors, cancellationToken);

        return FacturXValidationResult.Merge(xsdResult, functionalValidationResult);
    }

    public async Task<FacturXValidationMultilingualResult> ValidateFacturXCdarMultilingual(Stream cdarPayload, bool includeErrorDetails = false, CancellationToken cancellationToken = default)
    {
        return await ValidateFacturXCdarMultilingual(cdarPayload, includeErrorDetails, treatReportsAsErrors: true, cancellationToken);
    }

    public async Task<FacturXValidationMultilingualResult> ValidateFacturXCdarMultilingual(Stream cdarPayload, bool includeErrorDetails, bool treatReportsAsErrors, CancellationToken cancellationToken = default)
    {
        if (cdarPayload == null)
        {
            throw new ArgumentNullException(nameof(cdarPayload));
        }
        cdarPayload.Position = 0;
        // Validation always runs in English here, and each failure is then converted with EN as
        // its language.
        FacturXValidationResult? result = await ValidateFacturXCdar(cdarPayload, includeErrorDetails, FacturXValidationErrors.Language.EN, treatReportsAsErrors, cancellationToken);
        return new FacturXValidationMultilingualResult(result.ValidationFailures.Select(failure => failure.ToMultilanguage(FacturXValidationErrors.Language.EN)));
    }

    private static async Task<FacturXValidationResult> ValidateCdarXsd(Stream cdarPayload, FacturXValidationErrors.Language language, CancellationToken cancellationToken)
    {
        try
        {
            cdarPayload.Position = 0;
            // XDocument.Load throws XmlException on malformed XML. The catch below turns that into
            // a single InvalidFormat failure that carries the parser's message.
            XDocument xDocument = XDocument.Load(cdarPayload);
            List<FacturXValidationFailure> errors = new List<FacturXValidationFailure>();

            (string code, string message, string afnorCode, string afnorMessage) =
                FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.InvalidFormat, language);

            // Every event passed to this handler becomes one InvalidFormat failure keyed by a new
            // GUID, so identical messages repeated several times stay distinct.
            await SchemaValidator.Validate(xDocument, (_, e) =>
            {
                errors.Add(new FacturXValidationFailure(
                    code, message, afnorCode, afnorMessage,
                    new Dictionary<string, string>
                    {
                        { Guid.NewGuid().ToString(), e.Message }
                    }));
            }, SchemaValidationFormat.CDAR);

            return FacturXValidationResult.FromFailures(errors.ToArray());
        }
        catch (XmlException xmlException)
        {
            (string code, string message, string afnorCode, string afnorMessage) =
                FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.InvalidFormat, language);

            // The parser's message replaces the catalogue message, while the code and the afnor
            // code and message still come from InvalidFormat.
            return FacturXValidationResult.FromFailure(code, xmlException.Message, afnorCode, afnorMessage);
        }
    }
}

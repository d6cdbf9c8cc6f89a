/*
 * Validates a Factur-X XML stream in stages: it parses the document, detects its profile, checks
 * it against that profile's schema and deserializes it. For every profile other than
 * F1_FULL_CII_D22B, it also checks the D22B schema and runs the additional validators built by the
 * injected factory. Schema problems arrive through ValidationEventHandler and are collected in an
 * instance list that each ValidateFacturXData call clears first. They are returned together with
 * the additional-validator failures as one result. An XmlException or InvalidOperationException
 * raised during the run becomes a single InvalidFormat or InvalidOperation failure.
 */
using sellaRex.FacturX.Core.D22B;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

namespace sellaRex.FacturX.Core.Validator;

internal class FacturXValidator : IFacturXValidator
{
    /// <summary>
    /// Filled by ValidationEventHandler during schema passes and by the additional-validator loop,
    /// and reset at the start of each validation.
    /// </summary>
    private readonly List<FacturXValidationFailure> _validationErrors = new();
    /// <summary>
    /// Stored per call so the event handler, which receives no language argument, can localise its
    /// messages.
    /// </summary>
    private FacturXValidationErrors.Language _language;
    private readonly AdditionalValidatorsFactory _additionalValidatorsFactory;

    /// <summary>
    /// Recomputed from the file system on every read.
    /// </summary>
    public string XsdVersion => GetXsdVersion();

    public FacturXValidator(AdditionalValidatorsFactory additionalValidatorsFactory)
    {
        _additionalValidatorsFactory = additionalValidatorsFactory;
    }

    public async Task<FacturXValidationMultilingualResult> ValidateFacturXDataMultilingual(Stream payload,
        CancellationToken cancellationToken = default)
    {
        // Passes addressing-line validators that always succeed, so only the schema and additional
        // checks decide the outcome.
        return await ValidateFacturXDataMultilingual(
            payload,
            (_, _, _) => Task.FromResult(FacturXSellerValidationResult.Success),
            (_, _, _) => Task.FromResult(FacturXBuyerValidationResult.Success),
            cancellationToken);
    }

    public async Task<FacturXValidationMultilingualResult> ValidateFacturXDataMultilingual(Stream payload,
        Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXSellerValidationResult>>
            sellerAddressinglineValidator,
        Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXBuyerValidationResult>>
            buyerAddressinglineValidator,
        CancellationToken cancellationToken = default)
    {
        // Always validates in English, then keeps only non-warning failures and converts each one
        // to its multilingual form.
        var userFriendlyErrors = await ValidateFacturXData(payload, sellerAddressinglineValidator,
            buyerAddressinglineValidator, FacturXValidationErrors.Language.EN, cancellationToken);
        return new FacturXValidationMultilingualResult(userFriendlyErrors.ValidationFailures
            .Select(failure => failure.ToMultilanguage(FacturXValidationErrors.Language.EN)));
    }

    public async Task<FacturXValidationResult> ValidateFacturXData(Stream payload,
        FacturXValidationErrors.Language language = FacturXValidationErrors.Language.EN,
        CancellationToken cancellationToken = default)
    {
        return await ValidateFacturXData(payload, (_, _, _) => Task.FromResult(FacturXSellerValidationResult.Success),
            (_, _, _) => Task.FromResult(FacturXBuyerValidationResult.Success), language, cancellationToken);
    }

    public async Task<FacturXValidationResult> ValidateFacturXData(Stream payload,
        Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXSellerValidationResult>>
            sellerAddressinglineValidator,
        Func<FacturXAddressingline, ProcessingInstruction, CancellationToken, Task<FacturXBuyerValidationResult>>
            buyerAddressinglineValidator,
        FacturXValidationErrors.Language language = FacturXValidationErrors.Language.EN,
        CancellationToken cancellationToken = default)
    {
        _validationErrors.Clear();
        _language = language;
        try
        {
            // The stream is read more than once, so it must be seekable; the reader below leaves
            // it open through CloseInput = false.
            payload.Position = 0;
            XDocument doc;
            // With DTDs prohibited and no resolver, a document containing a DTD fails to load with
            // an XmlException and ends up as an InvalidFormat failure.
            using (var reader = XmlReader.Create(payload, new XmlReaderSettings
                   {
                       DtdProcessing = DtdProcessing.Prohibit,
                       XmlResolver = null,
                       IgnoreWhitespace = true,
                       CloseInput = false
                   }))
            {
                doc = XDocument.Load(reader, LoadOptions.None);
            }

            var profile = FacturXHelpers.EnsureValidFacturXFormat(payload);

            // Schema problems do not throw; each one is reported to ValidationEventHandler and
            // appended to the list.
            await doc.Validate(ValidationEventHandler, SchemaValidator.FromXmlFormat(profile));

            // Rewinds because the stream has already been read.
            payload.Position = 0;
            var deserialized = FacturXXmlSerializer.Deserialize(payload);
            // For F1_FULL_CII_D22B the profile schema pass above is the only check; other profiles
            // also get the D22B schema pass and the additional validators.
            if (profile != FacturXFormat.F1_FULL_CII_D22B)
            {
                await doc.Validate(ValidationEventHandler, SchemaValidationFormat.D22B);

                var additionalValidators = await _additionalValidatorsFactory.Create();
                var context = new AdditionalValidationContext(deserialized, sellerAddressinglineValidator,
                    buyerAddressinglineValidator, language);
                // Validators run concurrently against the same context. Only their
                // ValidationFailures are taken, so any warnings they return are dropped, and their
                // failures follow the schema failures in the list.
                foreach (var validationFailure in (await Task.WhenAll(
                             additionalValidators.Select(validator => validator.Validate(context, cancellationToken))))
                         .SelectMany(r => r.ValidationFailures))
                {
                    _validationErrors.Add(validationFailure);
                }
            }

            return FacturXValidationResult.FromFailures(_validationErrors.ToArray());
        }
        catch (XmlException ex)
        {
            var error = FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.InvalidFormat, language);
            // The detail key is a fresh Guid, so it cannot clash with other details when results
            // are merged. The value joins the outer and inner messages with " : ", so messages "A"
            // and "B" give "A : B".
            return FacturXValidationResult.FromFailure(error,
                new Dictionary<string, string>
                {
                    { Guid.NewGuid().ToString(), ex.InnerException != null ? ex.Message + " : " + ex.InnerException.Message : ex.Message }
                });
        }
        catch (InvalidOperationException ex)
        {
            var error =
                FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.InvalidOperation, language);
            return FacturXValidationResult.FromFailure(error,
                new Dictionary<string, string>
                {
                    { Guid.NewGuid().ToString(), ex.InnerException != null ? ex.Message + " : " + ex.InnerException.Message : ex.Message }
                });
        }
    }

    /// <summary>
    /// Reads the version from the first file named Factur-X_*_BASIC.xsd in the BASIC schema folder:
    /// a file Factur-X_A.B_BASIC.xsd yields "A.B". Returns "Unknown" when the folder or such a file
    /// is missing.
    /// </summary>
    internal static string GetXsdVersion()
    {
        var facturXAssetsDirectory = FacturXHelpers.GetFacturXAssetsDirectory(typeof(FacturXValidator).Assembly);
        var basePath = Path.Combine(facturXAssetsDirectory, "Schemas", "BASIC");
        if (!Directory.Exists(basePath)) return "Unknown";

        var firstFile = Directory.GetFiles(basePath, "Factur-X_*_BASIC.xsd").FirstOrDefault();
        if (firstFile != null)
            return Path.GetFileNameWithoutExtension(firstFile).Split('_')[1];

        return "Unknown";
    }

    /// <summary>
    /// Every schema event, warning or error alike, is recorded as an InvalidFormat failure that
    /// carries the validator's message under a fresh Guid key.
    /// </summary>
    private void ValidationEventHandler(object? sender, ValidationEventArgs e)
    {
        var error = FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.InvalidFormat, _language);

        _validationErrors.Add(new FacturXValidationFailure(error.Code, error.Message, error.AfnorReasonCode,
            error.AfnorReasonMessage, new Dictionary<string, string> { { Guid.NewGuid().ToString(), e.Message } }));
    }
}

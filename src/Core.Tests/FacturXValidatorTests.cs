/*
 * Runs IFacturXValidator against the Basic invoice asset edited by text replacement. Get's flags
 * turn on or off the additional checks, the processing-instruction check and the addressing-line
 * check. Errors are compared by code, and sometimes by message or details. Seller and buyer
 * callbacks receive the parsed addressing lines, and their answers are mapped to failure codes.
 * Language selection and the XSD version are checked last.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using sellaRex.FacturX.Core.Validator;
using Xunit;
using static sellaRex.FacturX.Core.Tests.TestData;

namespace sellaRex.FacturX.Core.Tests;

public class FacturXValidatorTests
{
    internal const string BasicGuideline = "urn:cen.eu:en16931:2017#compliant#urn:factur-x.eu:1p0:basic";
    private const string Invoice = CiiModelTests.ValidBasicInvoice;

    private static MemoryStream InvoiceWith(params (string, string)[] edits) => Document(Invoice, edits);

    /// <summary>
    /// Takes codes from ErrorsAndWarnings, so a warning would also appear in the expected arrays.
    /// </summary>
    private static string[] Codes(FacturXValidationResult result) => result.ErrorsAndWarnings.Select(f => f.Code).ToArray();

    [Fact]
    public async Task EveryProfilePassesAndEachCallReportsOnlyItsOwnFailures()
    {
        var validator = Get<IFacturXValidator>();
        foreach (var guideline in new[]
                 {
                     BasicGuideline, "urn:factur-x.eu:1p0:basicwl", "urn:cen.eu:en16931:2017",
                     "urn:cen.eu:en16931:2017#conformant#urn:factur-x.eu:1p0:extended",
                     "urn:cen.eu:en16931:2017#conformant#urn.cpro.gouv.fr:1p0:extended-ctc-fr",
                     "urn.cpro.gouv.fr:1p0:einvoicingextract#Full"
                 })
        {
            // Each profile is tried by replacing the Basic guideline URN in the asset. The failure
            // message joins all detail values so a failing profile shows its reasons.
            var result = await validator.ValidateFacturXData(InvoiceWith((BasicGuideline, guideline)));
            Assert.True(result.IsValid, guideline + ": " + string.Join(", ", result.Errors.SelectMany(e => e.Details!.Values)));
        }

        var invalid = await validator.ValidateFacturXData(InvoiceWith(("</rsm:SupplyChainTradeTransaction>", "</rsm:SupplyChainTradeTransaction><rsm:Note/>")));
        Assert.NotEmpty(invalid.Errors);
        Assert.All(invalid.Errors, e => Assert.Equal("vld-0014", e.Code));
        Assert.True((await validator.ValidateFacturXData(InvoiceWith())).IsValid);
    }

    [Theory]
    [InlineData("invalid child element 'Note'", "</rsm:SupplyChainTradeTransaction>", "</rsm:SupplyChainTradeTransaction><rsm:Note/>")]
    [InlineData("List of possible elements expected: 'ExchangedDocument'", "<rsm:ExchangedDocument>", "<!--", "</rsm:ExchangedDocument>", "-->")]
    [InlineData("Pattern constraint failed", "20261110", "10/11/2026")]
    [InlineData("required attribute 'format' is missing", "<udt:DateTimeString format=\"102\">20261110", "<udt:DateTimeString>20261110")]
    public async Task SchemaFaultsAreMalformedPayloads(string message, params string[] edits)
    {
        var result = await Get<IFacturXValidator>(additionalValidators: false).ValidateFacturXData(InvoiceWith(Pairs(edits)));

        // One schema fault can produce several errors with the same detail text. DistinctBy must
        // collapse them to exactly one before the message is checked.
        var failure = Assert.Single(result.Errors.DistinctBy(e => e.Details!.Values.Single()));
        Assert.Equal(("vld-0014", "The FacturX payload is malformed"), (failure.Code, failure.Message));
        Assert.Contains(message, failure.Details!.Values.Single());
    }

    [Fact]
    public async Task PayloadsThatAreNoInvoicesAreRejected()
    {
        var validator = Get<IFacturXValidator>();
        Assert.Equal(["vld-0014"], Codes(await validator.ValidateFacturXData(new MemoryStream("not xml"u8.ToArray()))));
        Assert.Equal(["vld-0015"], Codes(await validator.ValidateFacturXData(InvoiceWith((BasicGuideline, "urn:example:unknown")))));
    }

    [Fact]
    public async Task AdditionalValidatorsRunOnlyWhenTheFeatureIsOn()
    {
        var noSellerStreet = ("<ram:LineOne>12 rue de la République</ram:LineOne>", "");
        Assert.True((await Get<IFacturXValidator>(additionalValidators: false).ValidateFacturXData(InvoiceWith(noSellerStreet))).IsValid);
        Assert.Equal(["vld-0022"], Codes(await Get<IFacturXValidator>().ValidateFacturXData(InvoiceWith(noSellerStreet))));
    }

    [Theory]
    [InlineData("vld-0016", "The SIREN of the seller is mandatory", "<ram:ID schemeID=\"0002\">732829320</ram:ID>", "", "<ram:GlobalID schemeID=\"0009\">73282932000074</ram:GlobalID>", "")]
    [InlineData("vld-0016", "The SIREN of the seller should be well formed (9 digits)", ">732829320</ram:ID>", ">73282932</ram:ID>")]
    [InlineData("vld-0024", "The SIRET of the seller should be well formed", ">73282932000074<", ">55282932000074<")]
    [InlineData("vld-0025", "The SIRET of the buyer should be well formed", ">35600000000048<", ">3560000000004<")]
    public async Task SellerAndBuyerIdentifiersAreChecked(string code, string message, params string[] edits)
    {
        var failure = Assert.Single((await Get<IFacturXValidator>().ValidateFacturXData(InvoiceWith(Pairs(edits)))).Errors);
        Assert.Equal((code, message), (failure.Code, failure.Message));
    }

    [Fact]
    public async Task AddressinglineCallbacksReceiveThePartiesAndTheirAnswersBecomeFailures()
    {
        var received = new List<(FacturXAddressingline, ProcessingInstruction)>();
        var validator = Get<IFacturXValidator>();
        // Both callbacks append to the same list, so after the first call it holds the seller
        // entry and then the buyer entry. Later calls are not checked against it.
        Task<FacturXValidationResult> Validate(FacturXSellerValidationResult seller, FacturXBuyerValidationResult buyer) =>
            validator.ValidateFacturXData(InvoiceWith(),
                (line, instruction, _) => { received.Add((line, instruction)); return Task.FromResult(seller); },
                (line, instruction, _) => { received.Add((line, instruction)); return Task.FromResult(buyer); });

        Assert.True((await Validate(FacturXSellerValidationResult.Success, FacturXBuyerValidationResult.Success)).IsValid);
        // RoutingCode arrives null, and both parties get B2B as the processing instruction.
        Assert.Equal(
            [("732829320", "73282932000074", null, "732829320_FACTURES", ProcessingInstruction.B2B), ("356000000", "35600000000048", null, "356000000", ProcessingInstruction.B2B)],
            received.Select(r => (r.Item1.Siren, r.Item1.Siret, r.Item1.RoutingCode, r.Item1.Addressingline, r.Item2)));

        // Each seller answer maps to its own code. InvalidAddressingline gives vld-0021,
        // MissingRegimeDeclaration gives vld-0032, and InvalidUnknown makes validation throw
        // ArgumentOutOfRangeException instead of adding a failure.
        Assert.Equal(["vld-0021"], Codes(await Validate(FacturXSellerValidationResult.InvalidAddressingline, FacturXBuyerValidationResult.Success)));
        Assert.Equal(["vld-0032"], Codes(await Validate(FacturXSellerValidationResult.MissingRegimeDeclaration, FacturXBuyerValidationResult.Success)));
        await Assert.ThrowsAsync<System.ArgumentOutOfRangeException>(() => Validate(FacturXSellerValidationResult.InvalidUnknown, FacturXBuyerValidationResult.Success));
        var buyerFailure = Assert.Single((await Validate(FacturXSellerValidationResult.Success, FacturXBuyerValidationResult.InvalidAddressingline)).Errors);
        Assert.Equal(("vld-0020", "REJ_ADR", "Addressing line '356000000'"), (buyerFailure.Code, buyerFailure.AfnorReasonCode, buyerFailure.Details!["buyer-addressingline"]));
    }

    [Fact]
    public async Task ProcessingInstructionIsRequiredOnlyWhenTheFeatureIsOn()
    {
        var noInstruction = ("<ram:SubjectCode>BAR</ram:SubjectCode>", "");
        // Removing the SubjectCode line yields vld-0027 only when validateProcessingInstruction is
        // on. With it off, the seller callback still receives B2B and the invoice stays valid.
        Assert.Equal(["vld-0027"], Codes(await Get<IFacturXValidator>(validateProcessingInstruction: true).ValidateFacturXData(InvoiceWith(noInstruction))));

        var instructions = new List<ProcessingInstruction>();
        var result = await Get<IFacturXValidator>().ValidateFacturXData(InvoiceWith(noInstruction),
            (_, instruction, _) => { instructions.Add(instruction); return Task.FromResult(FacturXSellerValidationResult.Success); },
            (_, _, _) => Task.FromResult(FacturXBuyerValidationResult.Success));
        Assert.True(result.IsValid);
        Assert.Equal([ProcessingInstruction.B2B], instructions);
    }

    /// <summary>
    /// Each row breaks one addressing-line rule. The seller line no longer starts with the SIREN
    /// (vld-0030), the buyer URIID has a different number (vld-0031), or the seller scheme changes
    /// from 0225 to EM (vld-0028).
    /// </summary>
    [Theory]
    [InlineData("732829320_FACTURES", "999999999_FACTURES", "vld-0030")]
    [InlineData("<ram:URIID schemeID=\"0225\">356000000<", "<ram:URIID schemeID=\"0225\">111111111<", "vld-0031")]
    [InlineData("<ram:URIID schemeID=\"0225\">732829320_FACTURES", "<ram:URIID schemeID=\"EM\">732829320_FACTURES", "vld-0028")]
    public async Task AddressinglinesMustStartWithTheSirenWhenTheFeatureIsOn(string from, string to, string code)
    {
        // The same edit passes with the feature off and fails with it on, while the unedited asset
        // passes with it on.
        Assert.True((await Get<IFacturXValidator>().ValidateFacturXData(InvoiceWith((from, to)))).IsValid);
        Assert.Equal([code], Codes(await Get<IFacturXValidator>(validateAddressingline: true).ValidateFacturXData(InvoiceWith((from, to)))));
        Assert.True((await Get<IFacturXValidator>(validateAddressingline: true).ValidateFacturXData(InvoiceWith())).IsValid);
    }

    [Fact]
    public async Task MessagesComeInTheAskedLanguagesWithTheSchemaVersion()
    {
        var validator = Get<IFacturXValidator>();
        var noSellerStreet = ("<ram:LineOne>12 rue de la République</ram:LineOne>", "");
        var french = Assert.Single((await validator.ValidateFacturXData(InvoiceWith(noSellerStreet), FacturXValidationErrors.Language.FR)).Errors);
        Assert.Equal("L'adresse du vendeur est obligatoire", french.Message);
        // Schema faults are translated too: every distinct French message is the one
        // malformed-payload text.
        var schemaFault = await Get<IFacturXValidator>(additionalValidators: false).ValidateFacturXData(InvoiceWith(("20261110", "10/11/2026")), FacturXValidationErrors.Language.FR);
        Assert.Equal(["Le contenu du FacturX est mal formé"], schemaFault.Errors.Select(e => e.Message).Distinct());

        var multilingual = Assert.Single((await validator.ValidateFacturXDataMultilingual(InvoiceWith(noSellerStreet), CancellationToken.None)).ValidationFailures);
        Assert.Equal(("vld-0022", "The address of the seller is mandatory", "L'adresse du vendeur est obligatoire"),
            (multilingual.Code, multilingual.Messages[FacturXValidationErrors.Language.EN], multilingual.Messages[FacturXValidationErrors.Language.FR]));
        Assert.Equal("1.08", validator.XsdVersion);
    }
}

/*
 * Runs the CDAR and Flux 10 validators from the test container against two asset files. Each asset
 * is edited by text replacement so that it triggers one failure at a time. Codes flattens each
 * result into strings, so a theory row can state the exact set of failures it expects. Other tests
 * check how documents are detected, the French and multilingual messages, the Schematron versions,
 * and whether report-type Flux 10 rules count as errors.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using sellaRex.FacturX.Core.Validator;
using Xunit;
using static sellaRex.FacturX.Core.Tests.TestData;

namespace sellaRex.FacturX.Core.Tests;

public class CdarAndFlux10ValidatorTests
{
    private const string Cdar = CdarSerializerTests.ValidCdar;
    private const string Flux10 = "Assets/Flux10/flux10_valid.xml";

    /// <summary>
    /// Joins the code with a space and Details["Code"] when that key exists, so a rule failure
    /// reads "vld-0019 BR-FR-CDV-15". Distinct makes repeated code and rule pairs count once.
    /// </summary>
    private static string[] Codes(FacturXValidationResult result) =>
        result.Errors.Select(f => f.Code + (f.Details?.TryGetValue("Code", out var rule) == true ? " " + rule : "")).Distinct().ToArray();

    [Fact]
    public void DocumentsAreToldApart()
    {
        var cdar = Get<IFacturXCdarValidator>();
        var flux10 = Get<IFacturXFlux10Validator>();
        var notXml = new MemoryStream("not xml"u8.ToArray());

        // Swapping the invoice's Basic guideline for the CDV guideline is enough for the invoice
        // asset to count as CDAR. The unedited invoice is refused, and text that is not XML is
        // refused without throwing.
        Assert.True(cdar.IsCdarDocument(Document(Cdar)));
        Assert.True(cdar.IsCdarDocument(Document(CiiModelTests.ValidBasicInvoice, (FacturXValidatorTests.BasicGuideline, "urn.cpro.gouv.fr:1p0:CDV:einvoicingF2"))));
        Assert.False(cdar.IsCdarDocument(Document(CiiModelTests.ValidBasicInvoice)));
        Assert.False(cdar.IsCdarDocument(notXml));

        Assert.True(flux10.IsFlux10Document(Document(Flux10)));
        Assert.False(flux10.IsFlux10Document(Document(Cdar)));
        // Renaming the ReportDocument root to Document alone stops the Flux 10 asset from being
        // recognised.
        Assert.False(flux10.IsFlux10Document(Document(Flux10, ("<ReportDocument>", "<Document>"), ("</ReportDocument>", "</Document>"))));
        Assert.False(flux10.IsFlux10Document(notXml));
    }

    /// <summary>
    /// Each row gives the expected codes joined by ';', then the edits as consecutive from/to
    /// pairs. For example, deleting ReasonCode leaves the 210 refusal without a reason, which
    /// yields BR-FR-CDV-15.
    /// </summary>
    [Theory]
    [InlineData("")]
    [InlineData("vld-0014", "<udt:Indicator>false<", "<udt:Indicator>non<")]
    [InlineData("vld-0014", "<rsm:AcknowledgementDocument>", "<!--", "</rsm:AcknowledgementDocument>", "-->")]
    [InlineData("vld-0019 BR-FR-CDV-15", "<ram:ReasonCode>TX_TVA_ERR</ram:ReasonCode>", "")]
    [InlineData("vld-0019 BR-FR-CDV-12", "<ram:ProcessConditionCode>210<", "<ram:ProcessConditionCode>299<")]
    [InlineData("vld-0019 BR-FR-CDV-01", "CDV:einvoicingF2", "CDX:einvoicingF2")]
    [InlineData("vld-0019 BR-DEV-14", "format=\"204\">20261116093000</udt:DateTimeString>\n    </ram:IssueDateTime>\n    <ram:SenderTradeParty>", "format=\"203\">20261116093000</udt:DateTimeString>\n    </ram:IssueDateTime>\n    <ram:SenderTradeParty>")]
    [InlineData("vld-0014", "<?xml version=\"1.0\" encoding=\"UTF-8\"?>", "not xml")]
    public async Task CdarMessagesAreCheckedAgainstSchemaAndLifeCycleRules(string codes, params string[] edits)
    {
        var result = await Get<IFacturXCdarValidator>().ValidateFacturXCdar(Document(Cdar, Pairs(edits)));
        // RemoveEmptyEntries turns the empty first row into an empty expectation, so that row
        // asserts the unedited asset has no errors.
        Assert.Equal(codes.Split(';', System.StringSplitOptions.RemoveEmptyEntries), Codes(result));
    }

    [Fact]
    public async Task CdarResultsComeInBothLanguagesWithTheRuleVersion()
    {
        var validator = Get<IFacturXCdarValidator>();
        // With Language.FR, Message holds the generic French text and Details["Message"] holds the
        // rule's own sentence.
        var french = Assert.Single((await validator.ValidateFacturXCdar(Document(Cdar, ("<ram:ReasonCode>TX_TVA_ERR</ram:ReasonCode>", "")), true, FacturXValidationErrors.Language.FR)).Errors);
        Assert.Equal(("La facture n'est pas conforme aux spécifications fonctionnelles", "Un refus (210) ou un rejet (213) porte un motif."), (french.Message, french.Details!["Message"]));

        var multilingual = Assert.Single((await validator.ValidateFacturXCdarMultilingual(Document(Cdar, ("<ram:ProcessConditionCode>210<", "<ram:ProcessConditionCode>299<")))).ValidationFailures);
        Assert.Equal("La facture n'est pas conforme aux spécifications fonctionnelles", multilingual.Messages[FacturXValidationErrors.Language.FR]);
        Assert.Equal("Le statut (299) appartient à la liste des statuts du cycle de vie.", multilingual.Details!["Message"]);
        Assert.Equal("1.1.0", validator.CdarSchematronVersion);
    }

    /// <summary>
    /// Replacing TaxAmount with 'deux cents' yields both vld-0014 and vld-0019 S3.01, so schema and
    /// rule checks both run on one document.
    /// </summary>
    [Theory]
    [InlineData("")]
    [InlineData("vld-0014;vld-0019 S3.01", "<TaxAmount>200.00<", "<TaxAmount>deux cents<")]
    [InlineData("vld-0014", "<RoleCode>SE</RoleCode>", "<RoleCode>SE</RoleCode><Vat>FR44732829320</Vat>")]
    [InlineData("vld-0019 S1.02", "<IssueDateTime>20261201093000<", "<IssueDateTime>2026-12-01T09:30:00<")]
    [InlineData("vld-0019 S1.03", "<TypeCode>10.3<", "<TypeCode>10.9<")]
    [InlineData("vld-0019 S2.01", "<Id schemeId=\"0002\">732829320<", "<Id schemeId=\"0009\">73282932000074<")]
    [InlineData("vld-0019 S3.01", "<TaxAmount>200.00<", "<TaxAmount>190.00<")]
    [InlineData("vld-0019 S3.01;vld-0019 S3.02", "<TaxableAmount>1000.00<", "<TaxableAmount>0<")]
    public async Task Flux10ReportsAreCheckedAgainstSchemaAndRules(string codes, params string[] edits)
    {
        var result = await Get<IFacturXFlux10Validator>().ValidateFacturXFlux10(Document(Flux10, Pairs(edits)));
        Assert.Equal(codes.Split(';', System.StringSplitOptions.RemoveEmptyEntries), Codes(result));
    }

    [Fact]
    public async Task Flux10ReportRulesCountOnlyWhenAskedAndResultsComeInBothLanguages()
    {
        var validator = Get<IFacturXFlux10Validator>();
        // Zeroing the tax amount as well as the taxable amount drops the S3.01 failure seen when
        // only the taxable amount is zeroed. That leaves S3.02, whose RuleType is "report".
        var zeroTaxable = (("<TaxableAmount>1000.00<", "<TaxableAmount>0<"), ("<TaxAmount>200.00<", "<TaxAmount>0<"));
        var reported = Assert.Single((await validator.ValidateFacturXFlux10(Document(Flux10, zeroTaxable.Item1, zeroTaxable.Item2))).Errors);
        Assert.Equal(("S3.02", "report"), (reported.Details!["Code"], reported.Details["RuleType"]));
        // With treatReportsAsErrors false, the same report-type failure no longer makes the result
        // invalid, unlike the call above that omits the flag.
        Assert.True((await validator.ValidateFacturXFlux10(Document(Flux10, zeroTaxable.Item1, zeroTaxable.Item2), false, FacturXValidationErrors.Language.EN, treatReportsAsErrors: false)).IsValid);

        var multilingual = Assert.Single((await validator.ValidateFacturXFlux10Multilingual(Document(Flux10, ("<TypeCode>10.3<", "<TypeCode>10.9<")))).ValidationFailures);
        Assert.Equal(("The invoice does not comply with the functional specifications", "The report type code (10.9) is one of 10.1, 10.2, 10.3 or 10.4."),
            (multilingual.Messages[FacturXValidationErrors.Language.EN], multilingual.Details!["Message"]));
        Assert.Equal("1.0.2", validator.Flux10SchematronVersion);
    }
}

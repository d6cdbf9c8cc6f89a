/*
 * Exercises the functional validator taken from the test container. Each async case edits the
 * valid basic invoice by text replacement, validates the stream, and checks the finding codes,
 * rule codes, messages and levels that come back. After the stream, ValidateFacturXData takes
 * these positional arguments in order: the error-details flag, the language, continueOnError and
 * treatReportsAsErrors. The synchronous cases call CommonValidationHelpers directly on small XPath
 * documents, so rule evaluation is checked without a whole invoice.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.XPath;
using sellaRex.FacturX.Core.FunctionalValidator;
using sellaRex.FacturX.Core.Validator;
using Xunit;
using static sellaRex.FacturX.Core.Tests.TestData;

namespace sellaRex.FacturX.Core.Tests;

public class FunctionalValidatorTests
{
    /// <summary>
    /// Text in the valid invoice that the profile cases replace with another guideline URN; it
    /// comes from FacturXValidatorTests, so changing it there changes what these edits look for.
    /// </summary>
    private const string BasicGuideline = FacturXValidatorTests.BasicGuideline;
    /// <summary>
    /// Deletes the seller name element; on its own this trips the conformance rule BR-06 and
    /// nothing else.
    /// </summary>
    private static readonly (string, string) NoSellerName = ("<ram:Name>Papeterie Durand SARL</ram:Name>", "");
    /// <summary>
    /// Puts a space in the invoice number, which trips the French rule BR-FR-01 while the
    /// conformance rules still pass.
    /// </summary>
    private static readonly (string, string) SpacedInvoiceNumber = ("<ram:ID>F2026-0042</ram:ID>", "<ram:ID>F2026 0042</ram:ID>");

    /// <summary>
    /// Each edit must find its text, or Document throws ArgumentException. Each edit also replaces
    /// every occurrence, so its from side must be unique in the invoice when only one place is
    /// meant.
    /// </summary>
    private static MemoryStream InvoiceWith(params (string, string)[] edits) => Document(CiiModelTests.ValidBasicInvoice, edits);

    /// <summary>
    /// Flattens each finding to its validator code and rule code, for example "vld-0019 BR-06",
    /// keeping the order in which the findings came.
    /// </summary>
    private static string[] Codes(FacturXValidationResult result) =>
        result.ErrorsAndWarnings.Select(f => f.Code + " " + f.Details!["Code"]).ToArray();

    [Fact]
    public async Task ValidBasicInvoicePassesBothRuleSets()
    {
        var result = await Get<IFacturXFunctionalValidator>().ValidateFacturXData(InvoiceWith());
        // The failure text joins the rule messages, so a broken test shows which rules fired.
        Assert.True(result.IsValid, string.Join(", ", result.ErrorsAndWarnings.Select(f => f.Details!["Message"])));
        Assert.False(result.HasWarnings);
    }

    [Fact]
    public async Task ConformanceFailureStopsBeforeTheFrenchRulesUnlessToldToContinue()
    {
        var validator = Get<IFacturXFunctionalValidator>();
        // With default arguments, the invoice without a seller name gives exactly one error,
        // carrying reason code REJ_SEMAN and the Basic level.
        var failure = Assert.Single((await validator.ValidateFacturXData(InvoiceWith(NoSellerName))).Errors);
        Assert.Equal(("vld-0019", "REJ_SEMAN", "BR-06", "The seller must have a name (BT-27).", "Basic"),
            (failure.Code, failure.AfnorReasonCode, failure.Details!["Code"], failure.Details["Message"], failure.Details["ConformanceLevel"]));

        // This invoice breaks one conformance rule and one French rule; with continueOnError false
        // the French rules are never reached, so only BR-06 is reported.
        var stopped = await validator.ValidateFacturXData(InvoiceWith(NoSellerName, SpacedInvoiceNumber), false, FacturXValidationErrors.Language.EN, continueOnError: false);
        Assert.Equal(["vld-0019 BR-06"], Codes(stopped));
        // With continueOnError true both rule sets run, and the conformance finding comes before
        // the French one.
        var both = await validator.ValidateFacturXData(InvoiceWith(NoSellerName, SpacedInvoiceNumber), false, FacturXValidationErrors.Language.EN, continueOnError: true);
        Assert.Equal(["vld-0019 BR-06", "vld-0026 BR-FR-01"], Codes(both));
    }

    [Theory]
    [InlineData("BR-FR-01", "Le numéro de facture (F2026 0042) comporte au plus 35 caractères, lettres, chiffres ou + - _ /.", "<ram:ID>F2026-0042</ram:ID>", "<ram:ID>F2026 0042</ram:ID>")]
    [InlineData("BR-FR-05", "La facture porte une note d'instruction de traitement (BAR).", "<ram:SubjectCode>BAR</ram:SubjectCode>", "<ram:SubjectCode>AAB</ram:SubjectCode>")]
    [InlineData("BR-FR-08", "L'instruction de traitement vaut B2B, B2BINT, B2C, OUTOFSCOPE ou ARCHIVEONLY.", "<ram:Content>B2B</ram:Content>", "<ram:Content>B2G</ram:Content>")]
    [InlineData("BR-FR-10", "Le SIREN (35600000) comporte 9 chiffres.", ">356000000</ram:ID>", ">35600000</ram:ID>")]
    public async Task FrenchRuleFailuresAreFrenchFunctionalFailures(string code, string message, string from, string to)
    {
        // Each edit must trip exactly one rule, reported under vld-0026 at the French level, and
        // the messages come back in French although no language is passed. For BR-FR-10, dropping
        // a digit turns 356000000 into 35600000, which has eight digits.
        var failure = Assert.Single((await Get<IFacturXFunctionalValidator>().ValidateFacturXData(InvoiceWith((from, to)))).Errors);
        Assert.Equal(("vld-0026", code, message, "French_Semantic_XP_Z12-012"),
            (failure.Code, failure.Details!["Code"], failure.Details["Message"], failure.Details["ConformanceLevel"]));
    }

    [Fact]
    public async Task RuleVariablesAndValuesReachTheMessages()
    {
        // The unchanged invoice must pass under the EN 16931 guideline before its totals are
        // broken.
        var en16931 = (BasicGuideline, "urn:cen.eu:en16931:2017");
        var validator = Get<IFacturXFunctionalValidator>();
        Assert.True((await validator.ValidateFacturXData(InvoiceWith(en16931))).IsValid);

        // The line total edit takes in the following TaxBasisTotalAmount tag, so only the
        // LineTotalAmount followed by that tag is replaced. The grand total and the due amount
        // both move from 120.00 to 121.00.
        var result = await validator.ValidateFacturXData(InvoiceWith(en16931,
            ("<ram:LineTotalAmount>100.00</ram:LineTotalAmount>\n        <ram:TaxBasisTotalAmount>", "<ram:LineTotalAmount>90.00</ram:LineTotalAmount>\n        <ram:TaxBasisTotalAmount>"),
            ("<ram:GrandTotalAmount>120.00", "<ram:GrandTotalAmount>121.00"), ("<ram:DuePayableAmount>120.00", "<ram:DuePayableAmount>121.00")));
        // Values read from the document keep their text (90.00, 121.00), while the sum the rule
        // computes appears as 100, without decimals.
        Assert.Equal(
            ["BR-CO-10: The sum of line net amounts (90.00) must equal the line net amounts added up (100).",
             "BR-CO-15: The total with VAT (121.00) must be the total without VAT plus the VAT total."],
            result.Errors.Select(e => e.Details!["Code"] + ": " + e.Details["Message"]));
    }

    [Fact]
    public async Task WarningsAndReportsFollowTheirFlags()
    {
        var validator = Get<IFacturXFunctionalValidator>();
        // Inserting a SpecifiedTransactionID gives the warning CII-SR-001, and the invoice stays
        // valid.
        var warned = await validator.ValidateFacturXData(InvoiceWith(("<rsm:SupplyChainTradeTransaction>", "<rsm:SupplyChainTradeTransaction><ram:SpecifiedTransactionID>T1</ram:SpecifiedTransactionID>")));
        Assert.True(warned.IsValid);
        Assert.Equal("CII-SR-001", Assert.Single(warned.Warnings).Details!["Code"]);

        // Appends a second note after the closing note tag, with B2B content and subject BAR; this
        // trips BR-FR-09, which is a report rather than an assert.
        var twoNotes = ("</ram:IncludedNote>", "</ram:IncludedNote><ram:IncludedNote><ram:Content>B2B</ram:Content><ram:SubjectCode>BAR</ram:SubjectCode></ram:IncludedNote>");
        // With treatReportsAsErrors true the report becomes the one error, under vld-0026 with
        // RuleType report; with false the same invoice is valid.
        var reported = Assert.Single((await validator.ValidateFacturXData(InvoiceWith(twoNotes), false, FacturXValidationErrors.Language.EN, true, treatReportsAsErrors: true)).Errors);
        Assert.Equal(("vld-0026", "BR-FR-09", "report"), (reported.Code, reported.Details!["Code"], reported.Details["RuleType"]));
        Assert.True((await validator.ValidateFacturXData(InvoiceWith(twoNotes), false, FacturXValidationErrors.Language.EN, true, treatReportsAsErrors: false)).IsValid);
    }

    [Fact]
    public void TestResultsAreTakenAsXPathTruthValues()
    {
        var invoice = new XPathDocument(new StringReader("<Lines><Quantity>1</Quantity><Quantity>2</Quantity><Paid>true</Paid><Paid>true</Paid></Lines>")).CreateNavigator();
        // Wraps EvaluateRuleForNode with a rule on /Lines, no variables and no namespace prefixes,
        // so each case changes only the test expression and the details flag.
        FacturXValidationResult Evaluate(string test, bool includeErrorDetails = false) => CommonValidationHelpers.EvaluateRuleForNode(invoice,
            "EN16931", new FunctionalValidator.Types.Assert { Test = test, Id = "BR-Q" }, new FunctionalValidator.Types.Rule { Context = "/Lines" }, new Dictionary<XmlQualifiedName, string>(),
            new XmlNamespaceManager(invoice.NameTable), FacturXValidationErrors.Name.FunctionalComplianceFailed, includeErrorDetails);

        // Quantities 1 and 2 give the sequence true, true, which passes; with < 2 the sequence is
        // true, false, which fails.
        Assert.True(Evaluate("for $q in /Lines/Quantity return $q < 3").IsValid);
        Assert.False(Evaluate("for $q in /Lines/Quantity return $q < 2").IsValid);
        // Node items pass when their text is true and fail when it is 1 or 2.
        Assert.True(Evaluate("for $p in /Lines/Paid return $p").IsValid);
        Assert.False(Evaluate("for $q in /Lines/Quantity return $q").IsValid);
        // A number result passes when it is nonzero: count minus 2 is 0 and fails, while 1 div 2
        // is 0.5 and passes.
        Assert.False(Evaluate("count(/Lines/Quantity) - 2").IsValid);
        Assert.True(Evaluate("number(/Lines/Quantity[1]) div 2").IsValid);
        // A test that cannot be evaluated, here because 1 is not a date, yields an error whose
        // ErrorMessage detail holds the failure text when details are asked for.
        var failed = Assert.Single(Evaluate("xs:date(/Lines/Quantity[1]) = current-date()", true).Errors);
        Assert.StartsWith("Input string 1 has invalid format", failed.Details!["ErrorMessage"]);
    }

    [Fact]
    public void RuleMessagesKeepTheSpacesAroundTheirValues()
    {
        var lines = new XPathDocument(new StringReader("<Lines><Quantity>1</Quantity></Lines>")).CreateNavigator();
        var assert = new FunctionalValidator.Types.Assert();
        // The assert body mixes text, two value-of elements and escaped & and <, and its test
        // Quantity > 1 is false for a quantity of 1.
        using (var reader = XmlReader.Create(new StringReader("<assert test=\"Quantity > 1\" id=\"BR-Q\">Quantity <value-of select=\"Quantity\"/> &amp; price <value-of select=\"'0'\"/> must be &lt; 1</assert>")))
        {
            // ReadXml is handed the reader positioned on the assert element itself.
            reader.MoveToContent();
            assert.ReadXml(reader);
        }

        var failure = Assert.Single(CommonValidationHelpers.EvaluateRuleForNode(lines.SelectSingleNode("/Lines")!, "EN16931", assert, new FunctionalValidator.Types.Rule { Context = "/Lines" },
            new Dictionary<XmlQualifiedName, string>(), new XmlNamespaceManager(lines.NameTable), FacturXValidationErrors.Name.FunctionalComplianceFailed, false).Errors);
        // Quantity evaluates to 1 and the literal to 0; the spaces on both sides of each value
        // stay, and the entities come out as & and <.
        Assert.Equal("Quantity 1 & price 0 must be < 1", failure.Details!["Message"]);
    }

    [Fact]
    public void RelativeRuleContextsKeepTheirPredicates()
    {
        // There are two Line elements and only the first has a Code, so the rule passes only if
        // its context keeps the predicate and skips the empty Line.
        var lines = new XPathDocument(new StringReader("<a:Lines xmlns:a=\"urn:a\"><a:Line><a:Code>X</a:Code></a:Line><a:Line/></a:Lines>")).CreateNavigator();
        var namespaces = new XmlNamespaceManager(lines.NameTable);
        // The a prefix must be registered so that both the context and the test resolve in urn:a.
        namespaces.AddNamespace("a", "urn:a");
        // The predicate has a space after its opening bracket.
        var rule = new FunctionalValidator.Types.Rule { Context = "a:Line[ a:Code]" };
        rule.Assertions.Add(new FunctionalValidator.Types.Assert { Test = "a:Code", Id = "BR-C" });

        Assert.True(CommonValidationHelpers.EvaluateRule("EN16931", lines, rule, new FunctionalValidator.Types.Pattern(), namespaces,
            FacturXValidationErrors.Name.FunctionalComplianceFailed, false, FacturXValidationErrors.Language.EN, false).IsValid);
    }

    [Fact]
    public async Task ErrorDetailsAndLanguageAreAskedFor()
    {
        var validator = Get<IFacturXFunctionalValidator>();
        var plain = Assert.Single((await validator.ValidateFacturXData(InvoiceWith(NoSellerName))).Errors);
        // Without the details flag, the error carries no Rule entry.
        Assert.False(plain.Details!.ContainsKey("Rule"));

        // The second argument true adds the rule test and the failing XML segment, and FR gives
        // the top-level message in French.
        var detailed = Assert.Single((await validator.ValidateFacturXData(InvoiceWith(NoSellerName), true, FacturXValidationErrors.Language.FR)).Errors);
        Assert.Equal("normalize-space(ram:Name) != ''", detailed.Details!["Rule"]);
        Assert.StartsWith("<ram:SellerTradeParty", detailed.Details["InvalidXmlSegment"]);
        Assert.Equal("La facture n'est pas conforme aux spécifications fonctionnelles", detailed.Message);
    }

    [Fact]
    public async Task EachProfileUsesItsOwnRuleSet()
    {
        var validator = Get<IFacturXFunctionalValidator>();
        // Removing the B1 ID element still passes under the basic profile.
        var noBusinessProcess = ("<ram:ID>B1</ram:ID>", "");
        Assert.True((await validator.ValidateFacturXData(InvoiceWith(noBusinessProcess))).IsValid);

        var ctcFr = (BasicGuideline, "urn:cen.eu:en16931:2017#conformant#urn.cpro.gouv.fr:1p0:extended-ctc-fr");
        // The same edit under the CTC FR guideline gives BR-FR-CTC-01 at the ExtendedCtcFr level.
        var failure = Assert.Single((await validator.ValidateFacturXData(InvoiceWith(ctcFr, noBusinessProcess))).Errors);
        Assert.Equal(("BR-FR-CTC-01", "ExtendedCtcFr"), (failure.Details!["Code"], failure.Details["ConformanceLevel"]));

        var basicWl = (BasicGuideline, "urn:factur-x.eu:1p0:basicwl");
        // The unedited invoice under the BASIC WL guideline gives a single finding, FX-BWL-01
        // under vld-0019.
        Assert.Equal(["vld-0019 FX-BWL-01"], Codes(await validator.ValidateFacturXData(InvoiceWith(basicWl))));

        var f1 = (BasicGuideline, "urn.cpro.gouv.fr:1p0:einvoicingextract#Full");
        // Under the e-invoicing extract guideline, neither the missing seller name nor the spaced
        // invoice number gives a finding, so neither BR-06 nor BR-FR-01 fails there.
        Assert.True((await validator.ValidateFacturXData(InvoiceWith(f1, NoSellerName, SpacedInvoiceNumber))).IsValid);

        // The validator reports the versions of its three rule sets.
        Assert.Equal(("1.3.14", "1.2.0", "1.2.0"), (validator.SchematronVersion, validator.FrenchSemanticSchematronVersion, validator.CtcFrSchematronVersion));
    }
}

// sellaRex.FacturX example: validate a document, build a CII invoice, or make a Factur-X PDF.
using System.Xml.Serialization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FeatureManagement;
using sellaRex.FacturX.Core;
using sellaRex.FacturX.Core.CIIExtensions;
using sellaRex.FacturX.Core.Configuration;
using sellaRex.FacturX.Core.D22B;
using sellaRex.FacturX.Core.Validator;
using sellaRex.FacturX.Merge;

// Runs one of three invoice actions chosen by the command-line arguments, after building a service
// container with three feature flags switched on and the Factur-X validation services registered.
// Validation loads an XML file and hands it to the first validator that recognises its kind, then
// prints the verdict and each finding. The build action serializes a fixed sample CII invoice to
// XML. The facturx action merges a PDF with invoice XML, writes the result, and reads it back as a
// check. Exit codes are 0 for success, 1 for an invalid document or an I/O error, and 2 for bad
// arguments.
const string Usage = "usage: validate <file.xml> | build <out.xml> | facturx <in.pdf> <invoice.xml> <out.pdf>";

// The flags live in memory, not in a settings file. AddFeatureManagement reads them from the
// "FeatureManagement" section.
var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
{
    ["FeatureManagement:AdditionalFacturXValidator"] = "true",
    ["FeatureManagement:ValidateProcessingInstruction"] = "true",
    ["FeatureManagement:ValidateAddressingline"] = "true"
}).Build();
var services = new ServiceCollection().AddSingleton<IConfiguration>(configuration);
services.AddFeatureManagement();
services.AddLogging();
services.AddFacturXValidation();
// The using declaration disposes the provider and its singletons when the program ends.
using var provider = services.BuildServiceProvider();

try
{
    // List patterns match the exact argument count, so "validate a.xml extra" falls through to the
    // usage message.
    switch (args)
    {
        case ["validate", var file]:
        {
            // The whole file is copied into memory, so the validators work on a stream rather than
            // a file handle.
            using var xml = new MemoryStream(File.ReadAllBytes(file));
            var cdar = provider.GetRequiredService<IFacturXCdarValidator>();
            var flux10 = provider.GetRequiredService<IFacturXFlux10Validator>();
            // The CDAR check runs first, then Flux10. Anything else gets the complete CII
            // validation, called with an empty list and two null arguments.
            var result = cdar.IsCdarDocument(xml) ? await cdar.ValidateFacturXCdar(xml)
                : flux10.IsFlux10Document(xml) ? await flux10.ValidateFacturXFlux10(xml)
                : await provider.GetRequiredService<IFacturXCiiCompleteValidator>().ValidateFacturXCii(xml, [], null, null);
            Console.WriteLine(result.IsValid ? "valid" : "invalid");
            foreach (var failure in result.ErrorsAndWarnings)
            {
                // Warnings get a "warning " prefix, and errors print only their code and message.
                Console.WriteLine($"{(failure is FacturXValidationWarning ? "warning " : "")}{failure.Code} {failure.Message}");
                // Details may be null, and the empty collection then skips the loop.
                foreach (var detail in failure.Details ?? [])
                {
                    Console.WriteLine($"    {detail.Key}: {detail.Value}");
                }
            }

            return result.IsValid ? 0 : 1;
        }
        case ["build", var output]:
        {
            // The sample figures agree with each other: 20 units at 5 give a line of 100, 20% VAT
            // on 100 gives 20, and the total is 120.
            var invoice = new CrossIndustryInvoiceType()
                .WithExchangeDocumentContext(new ExchangeDocumentContextBuildData(FacturXFormat.Basic))
                .WithExchangedDocument(new ExchangeDocumentBuildData("F2026-0100", DateTime.Today, InvoiceTypeCode.CommercialInvoice,
                    new ProcessingInstructionData("BAR", "B2B")))
                .WithSeller(new SellerBuildData("Papeterie Durand SARL", "73282932000074", new SellerAddressBuildData("FR"), "FR44732829320"))
                .WithBuyer(new BuyerBuildData("Mairie de Rennes", "356000000", new BuyerAddressBuildData("FR")))
                .AddLine(new LineBuildData("1", 20, "C62", 100m, new ItemPriceDetailsBuildData(5m), new ItemVatBuildData("S", 20m), new ArticleBuildData("Ramette papier A4")))
                .WithHeaderTradeSettlement(new HeaderTradeSettlementBuildData("EUR"))
                .WithVatBreakdown(new VatBreakDownBuildData(20m, 100m, "S", 20m))
                .WithHeaderMonetarySummation(new MonetarySummationBuildData(100m, 20m, 120m, 100m, 120m, "EUR"))
                .WithDueDate(DateTime.Today.AddDays(30))
                .WithPaymentTerms("30 jours");
            // Maps each namespace URI to the prefix written into the output XML.
            var prefixes = new XmlSerializerNamespaces();
            prefixes.Add("rsm", "urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100");
            prefixes.Add("ram", "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100");
            prefixes.Add("udt", "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100");
            prefixes.Add("qdt", "urn:un:unece:uncefact:data:standard:QualifiedDataType:100");
            // The using block closes the file before the confirmation message is printed.
            using (var stream = File.Create(output))
            {
                new XmlSerializer(typeof(CrossIndustryInvoiceType)).Serialize(stream, invoice, prefixes);
            }

            Console.WriteLine($"invoice {invoice.GetHeader().Number} written to {output}");
            return 0;
        }
        case ["facturx", var pdf, var invoiceXml, var output]:
        {
            var service = new FacturXService();
            var facturX = service.BuildFacturX(File.ReadAllBytes(pdf), File.ReadAllBytes(invoiceXml));
            await File.WriteAllBytesAsync(output, facturX);
            Console.WriteLine($"{output} written, PDF/A-3: {service.IsPDFA3(facturX)}");
            // Extracting from the bytes just produced shows whether the embedded invoice can be
            // read back.
            Console.WriteLine((await new FacturXPdfExtractor().Extract(BinaryData.FromBytes(facturX))).ToString());
            return 0;
        }
        default:
            Console.Error.WriteLine(Usage);
            return 2;
    }
}
catch (IOException e)
{
    // Only IOException is caught, which covers a missing input file, and it gives exit code 1.
    // Other exceptions propagate.
    Console.Error.WriteLine(e.Message);
    return 1;
}

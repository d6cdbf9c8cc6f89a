/*
 * Builds an invoice through the CII extension methods, writes it with XmlSerializer under the
 * usual rsm, ram and udt prefixes, and reads it back. It also loads the Basic invoice asset
 * through FacturXXmlSerializer. The Get* readers then give back seller, buyer, header, settlement,
 * delivery and format values. Further cases check which foreign identifier is picked and which
 * exceptions arise for unknown guidelines or empty invoices.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using sellaRex.FacturX.Core.CIIExtensions;
using sellaRex.FacturX.Core.D22B;
using Xunit;

namespace sellaRex.FacturX.Core.Tests;

public class CiiModelTests
{
    internal const string ValidBasicInvoice = "Assets/FunctionalValidation/ValidXmlFiles/Facture_FR_BASIC_valid.xml";

    private static CrossIndustryInvoiceType BuildInvoice() => new CrossIndustryInvoiceType()
        .WithExchangeDocumentContext(new ExchangeDocumentContextBuildData(FacturXFormat.EN16931))
        .WithExchangedDocument(new ExchangeDocumentBuildData("F-100", new DateTime(2026, 3, 2), InvoiceTypeCode.CreditNote,
            new ProcessingInstructionData("BAR", "B2C")))
        .WithSeller(new SellerBuildData("Vendeur SA", "73282932000074", new SellerAddressBuildData("FR"), "FR44732829320"))
        .WithBuyer(new BuyerBuildData("Acheteur SAS", "356000000", new BuyerAddressBuildData("BE")))
        .AddLine(new LineBuildData("1", 2, "C62", 20m, new ItemPriceDetailsBuildData(10m), new ItemVatBuildData("S", 20m), new ArticleBuildData("Stylo")))
        .AddLine(new LineBuildData("2", 1, "H87", 30m, new ItemPriceDetailsBuildData(30m), new ItemVatBuildData("S", 20m), new ArticleBuildData("Agenda")))
        .WithHeaderTradeSettlement(new HeaderTradeSettlementBuildData("EUR"))
        .WithVatBreakdown(new VatBreakDownBuildData(10m, 50m, "S", 20m))
        .WithHeaderMonetarySummation(new MonetarySummationBuildData(50m, 10m, 60m, 50m, 60m, "EUR"))
        .WithDueDate(new DateTime(2026, 4, 1))
        .WithPaymentTerms("30 jours fin de mois");

    [Fact]
    public void BuiltInvoiceSerializesToCiiAndReadsBack()
    {
        using var xml = new MemoryStream();
        var prefixes = new XmlSerializerNamespaces();
        prefixes.Add("rsm", "urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100");
        prefixes.Add("ram", "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100");
        prefixes.Add("udt", "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100");
        new XmlSerializer(typeof(CrossIndustryInvoiceType)).Serialize(xml, BuildInvoice(), prefixes);
        var text = System.Text.Encoding.UTF8.GetString(xml.ToArray());
        // Newlines and spaces are stripped so the check does not depend on how the serializer
        // indents the output.
        Assert.Contains("<rsm:ExchangedDocument><ram:ID>F-100</ram:ID>", text.Replace("\n", "").Replace(" ", ""));
        Assert.Contains("<udt:DateTimeString format=\"102\">20260302</udt:DateTimeString>", text);

        var fromStream = FacturXXmlSerializer.Deserialize(xml)!;
        var cii = FacturXXmlSerializer.Deserialize(BinaryData.FromBytes(xml.ToArray()))!;
        Assert.Equal(2, fromStream.SupplyChainTradeTransaction.IncludedSupplyChainTradeLineItem.Length);

        var seller = cii.GetSeller();
        // Identifier is expected to be 732829320, which is the first nine digits of the SIRET
        // given to the builder. Only the SIRET and VAT number were passed.
        Assert.Equal(("Vendeur SA", "73282932000074", "732829320", "FR", "FR44732829320"),
            (seller.CompanyName, seller.Siret, seller.Identifier, seller.CountryCode, seller.VatNumber));
        var buyer = cii.GetBuyer();
        Assert.Equal(("Acheteur SAS", "356000000", "BE"), (buyer.CompanyName, buyer.Identifier, buyer.CountryCode));

        var header = cii.GetHeader();
        Assert.Equal(("F-100", new DateTime(2026, 3, 2), InvoiceTypeCode.CreditNote, CIIProcessingInstruction.B2C),
            (header.Number, header.Date, header.InvoiceType, header.ProcessingInstructionCode));

        var settlement = cii.GetTradeSettlement();
        Assert.Equal(("EUR", 10m, 50m, 60m, 0m, new DateTime(2026, 4, 1)),
            (settlement.InvoiceCurrency, settlement.TaxTotalAmount, settlement.TaxBasisTotalAmount, settlement.DuePayableAmount,
                settlement.TotalPrepaidAmount, settlement.DueDate));
        // The text from WithPaymentTerms is expected at index 1 of SpecifiedTradePaymentTerms, not
        // at index 0.
        Assert.Equal("30 jours fin de mois",
            cii.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradePaymentTerms[1].Description[0].Value);
        Assert.Null(cii.GetDelivery().DeliveryDate);
        Assert.Equal(FacturXFormat.EN16931, cii.ParseFormat());
    }

    [Fact]
    public void InvoiceFileIsReadIntoTheModel()
    {
        using var file = File.OpenRead(ValidBasicInvoice);
        var cii = FacturXXmlSerializer.Deserialize(file)!;

        var seller = cii.GetSeller();
        Assert.Equal(("73282932000074", "732829320", "732829320_FACTURES", "12 rue de la République", "Lyon", "69002"),
            (seller.Siret, seller.Identifier, seller.ElectronicAddress, seller.Address1, seller.City, seller.ZipCode));
        var buyer = cii.GetBuyer();
        Assert.Equal(("35600000000048", "356000000", "356000000"), (buyer.Siret, buyer.Identifier, buyer.InvoicingAddress));

        var header = cii.GetHeader();
        Assert.Equal(("F2026-0042", new DateTime(2026, 11, 15), InvoiceTypeCode.CommercialInvoice, CIIProcessingInstruction.B2B, "BAR"),
            (header.Number, header.Date, header.InvoiceType, header.ProcessingInstructionCode, header.ProcessingInstructionSubjectCode));
        var settlement = cii.GetTradeSettlement();
        Assert.Equal((20m, 100m, 120m, new DateTime(2026, 12, 15)),
            (settlement.TaxTotalAmount, settlement.TaxBasisTotalAmount, settlement.DuePayableAmount, settlement.DueDate));
        Assert.Equal(BusinessProcessTypeCode.Goods, cii.GetContext().BusinessProcessType);
        Assert.Equal(new DateTime(2026, 11, 10), cii.GetDelivery().DeliveryDate);
        Assert.Equal(FacturXFormat.Basic, cii.ParseFormat());
        Assert.Equal(header.Number, FacturXXmlSerializer.Deserialize(TestData.Unseekable(ValidBasicInvoice))!.GetHeader().Number);

        // Removes both scheme 0002 IDs and adds foreign GlobalIDs. The seller gets 0227 then 0223,
        // and the buyer gets two 0227 entries.
        var foreignParties = FacturXXmlSerializer.Deserialize(TestData.Document(ValidBasicInvoice,
            ("<ram:ID schemeID=\"0002\">732829320</ram:ID>", ""), ("<ram:ID schemeID=\"0002\">356000000</ram:ID>", ""),
            ("73282932000074</ram:GlobalID>", "73282932000074</ram:GlobalID><ram:GlobalID schemeID=\"0227\">US-77</ram:GlobalID><ram:GlobalID schemeID=\"0223\">DE-12</ram:GlobalID>"),
            ("35600000000048</ram:GlobalID>", "35600000000048</ram:GlobalID><ram:GlobalID schemeID=\"0227\">GB-1</ram:GlobalID><ram:GlobalID schemeID=\"0227\">GB-2</ram:GlobalID>")))!;
        // The expected picks are DE-12 for the seller, the 0223 ID over the earlier 0227, and GB-1
        // for the buyer, the first of its two 0227 IDs.
        Assert.Equal(("DE-12", "GB-1"), (foreignParties.GetSeller().Identifier, foreignParties.GetBuyer().Identifier));
    }

    [Fact]
    public void ReadersRejectMissingPartsAndUnknownGuidelines()
    {
        var cii = BuildInvoice();
        cii.ExchangedDocumentContext.GuidelineSpecifiedDocumentContextParameter[0].ID.Value = "urn:example:unknown";
        // An unrecognised guideline makes ParseFormat throw instead of returning a default format.
        Assert.Throws<InvalidOperationException>(() => cii.ParseFormat());

        var empty = new CrossIndustryInvoiceType();
        Assert.Throws<ArgumentNullException>(() => empty.GetSeller());
        Assert.Throws<ArgumentNullException>(() => empty.GetHeader());
        // GetSeller and GetHeader throw on an empty invoice, while GetContext on an empty context
        // returns a null BusinessProcessType.
        Assert.Null(new CrossIndustryInvoiceType { ExchangedDocumentContext = new() }.GetContext().BusinessProcessType);
    }
}

/*
 * Immutable data carriers hold the values an invoice is built from: document header, format
 * context, settlement currency, seller, buyer, lines, totals and a VAT breakdown. Each class takes
 * every value in its constructor and exposes it only through get-only properties, so an instance
 * cannot change after creation. Composite classes hold their nested objects by reference, for
 * example a line with its price, VAT and article objects. No constructor checks, trims or converts
 * its arguments.
 */
using sellaRex.FacturX.Core.CIIExtensions;
using System;

namespace sellaRex.FacturX.Core;

public sealed class ExchangeDocumentBuildData
{
    public string InvoiceNumber { get; }
    public DateTime IssueDate { get; }
    public InvoiceTypeCode TypeCode { get; }
    public ProcessingInstructionData ProcessingInstruction { get; }

    /// <summary>
    /// Stores each argument as given. IssueDate keeps whatever time of day and DateTimeKind the
    /// caller passes, and a null invoiceNumber or processingInstruction is accepted because nothing
    /// here checks it.
    /// </summary>
    public ExchangeDocumentBuildData(string invoiceNumber, DateTime issueDate, InvoiceTypeCode typeCode,
        ProcessingInstructionData processingInstruction)
    {
        InvoiceNumber = invoiceNumber;
        IssueDate = issueDate;
        TypeCode = typeCode;
        ProcessingInstruction = processingInstruction;
    }
}

public sealed class ProcessingInstructionData
{
    public string Code { get; }
    public string Value { get; }

    /// <summary>
    /// Code and Value are kept as a plain string pair, with no check that either is non-empty.
    /// </summary>
    public ProcessingInstructionData(string code, string value)
    {
        Code = code;
        Value = value;
    }
}

public sealed class ExchangeDocumentContextBuildData
{
    public FacturXFormat Format { get; }

    public ExchangeDocumentContextBuildData(FacturXFormat format)
    {
        Format = format;
    }
}

public sealed class HeaderTradeSettlementBuildData
{
    public string InvoiceCurrencyCode { get; }

    public HeaderTradeSettlementBuildData(string invoiceCurrencyCode)
    {
        InvoiceCurrencyCode = invoiceCurrencyCode;
    }
}

public sealed class SellerBuildData
{
    public string CompanyName { get; }
    public string Siret { get; }
    public SellerAddressBuildData Address { get; }
    public string TaxIdentifier { get; }

    /// <summary>
    /// The address is held by reference. One SellerAddressBuildData instance can be shared by
    /// several sellers without risk, because it is immutable.
    /// </summary>
    public SellerBuildData(string companyName, string siret, SellerAddressBuildData address, string taxIdentifier)
    {
        CompanyName = companyName;
        Siret = siret;
        Address = address;
        TaxIdentifier = taxIdentifier;
    }
}

public sealed class SellerAddressBuildData
{
    public string CountryCode { get; }

    public SellerAddressBuildData(string countryCode)
    {
        CountryCode = countryCode;
    }
}

public sealed class BuyerBuildData
{
    public string CompanyName { get; }
    public string Siren { get; }
    public BuyerAddressBuildData Address { get; }

    /// <summary>
    /// Unlike SellerBuildData, this takes no tax identifier. The address is stored by reference in
    /// the same way.
    /// </summary>
    public BuyerBuildData(string companyName, string siren, BuyerAddressBuildData address)
    {
        CompanyName = companyName;
        Siren = siren;
        Address = address;
    }
}

public sealed class BuyerAddressBuildData
{
    public string CountryCode { get; }

    public BuyerAddressBuildData(string countryCode)
    {
        CountryCode = countryCode;
    }
}

public sealed class LineBuildData
{
    public string Id { get; }
    /// <summary>
    /// Decimal keeps the scale it is given, so a quantity passed as 2.000 keeps three decimal
    /// places, while 2 has none.
    /// </summary>
    public decimal BilledQuantity { get; }
    public string UnitCode { get; }
    public decimal NetAmount { get; }
    public ItemPriceDetailsBuildData PriceDetails { get; }
    public ItemVatBuildData Vat { get; }
    public ArticleBuildData Article { get; }

    /// <summary>
    /// All seven values are stored independently. Nothing ties NetAmount to BilledQuantity times
    /// PriceDetails.ItemNetPrice, so the caller keeps them consistent.
    /// </summary>
    public LineBuildData(string id, decimal billedQuantity, string unitCode, decimal netAmount,
        ItemPriceDetailsBuildData priceDetails, ItemVatBuildData vat, ArticleBuildData article)
    {
        Id = id;
        BilledQuantity = billedQuantity;
        UnitCode = unitCode;
        NetAmount = netAmount;
        PriceDetails = priceDetails;
        Vat = vat;
        Article = article;
    }
}

public sealed class ItemPriceDetailsBuildData
{
    public decimal ItemNetPrice { get; }

    public ItemPriceDetailsBuildData(decimal itemNetPrice)
    {
        ItemNetPrice = itemNetPrice;
    }
}

public sealed class ItemVatBuildData
{
    public string VatTypeCode { get; }
    /// <summary>
    /// Stored as passed, with no range check. Its decimal scale is kept as well, so 20 and 20.00
    /// stay distinct in scale.
    /// </summary>
    public decimal RateApplicablePercent { get; }

    public ItemVatBuildData(string vatTypeCode, decimal rateApplicablePercent)
    {
        VatTypeCode = vatTypeCode;
        RateApplicablePercent = rateApplicablePercent;
    }
}

public sealed class ArticleBuildData
{
    public string Name { get; }

    public ArticleBuildData(string name)
    {
        Name = name;
    }
}

public sealed class MonetarySummationBuildData
{
    public decimal AmountWithoutVat { get; }
    public decimal Vat { get; }
    public decimal AmountWithVat { get; }
    public decimal NetLineSumAmount { get; }
    public decimal AmountToPay { get; }
    public string CurrencyCode { get; }

    /// <summary>
    /// The six amounts are stored without any cross-check. Nothing here confirms that AmountWithVat
    /// equals AmountWithoutVat plus Vat, or that AmountToPay matches either total, so the caller
    /// must supply consistent figures.
    /// </summary>
    public MonetarySummationBuildData(decimal amountWithoutVat, decimal vat, decimal amountWithVat,
        decimal netLineSumAmount, decimal amountToPay, string currencyCode)
    {
        AmountWithoutVat = amountWithoutVat;
        Vat = vat;
        AmountWithVat = amountWithVat;
        NetLineSumAmount = netLineSumAmount;
        AmountToPay = amountToPay;
        CurrencyCode = currencyCode;
    }
}

public sealed class VatBreakDownBuildData
{
    public decimal VatCategoryTaxAmount { get; }
    public decimal VatCategoryTaxableAmount { get; }
    public string VatCategoryCode { get; }
    public decimal ApplicableTaxRate { get; }

    /// <summary>
    /// The tax amount, taxable amount and rate are stored independently. The tax amount is never
    /// computed from the other two, so any rounding has already been applied by the caller.
    /// </summary>
    public VatBreakDownBuildData(decimal vatCategoryTaxAmount, decimal vatCategoryTaxableAmount,
        string vatCategoryCode, decimal applicableTaxRate)
    {
        VatCategoryTaxAmount = vatCategoryTaxAmount;
        VatCategoryTaxableAmount = vatCategoryTaxableAmount;
        VatCategoryCode = vatCategoryCode;
        ApplicableTaxRate = applicableTaxRate;
    }
}

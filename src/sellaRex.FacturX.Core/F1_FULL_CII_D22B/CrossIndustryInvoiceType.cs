using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using sellaRex.FacturX.Core.D22B;

namespace sellaRex.FacturX.Core.F1_FULL_CII_D22B;

/// <remarks/>
[GeneratedCode("xsd", "4.8.9037.0")]
[Serializable]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100")]
[XmlRoot("CrossIndustryInvoice", Namespace = "urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100",
    IsNullable = false)]
public class CrossIndustryInvoiceType
{
    private ExchangedDocumentContextType exchangedDocumentContextField;

    private ExchangedDocumentType exchangedDocumentField;

    private SupplyChainTradeTransactionType supplyChainTradeTransactionField;

    /// <remarks/>
    public ExchangedDocumentContextType ExchangedDocumentContext
    {
        get => exchangedDocumentContextField;
        set => exchangedDocumentContextField = value;
    }

    /// <remarks/>
    public ExchangedDocumentType ExchangedDocument
    {
        get => exchangedDocumentField;
        set => exchangedDocumentField = value;
    }

    /// <remarks/>
    public SupplyChainTradeTransactionType SupplyChainTradeTransaction
    {
        get => supplyChainTradeTransactionField;
        set => supplyChainTradeTransactionField = value;
    }
}

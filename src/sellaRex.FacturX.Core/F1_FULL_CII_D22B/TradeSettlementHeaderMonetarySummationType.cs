using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core.F1_FULL_CII_D22B;

/// <remarks/>
[GeneratedCode("xsd", "4.8.9037.0")]
[Serializable]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
public class TradeSettlementHeaderMonetarySummationType
{
    private AmountType taxBasisTotalAmountField;

    private AmountType[] taxTotalAmountField;

    /// <remarks/>
    public AmountType TaxBasisTotalAmount
    {
        get => taxBasisTotalAmountField;
        set => taxBasisTotalAmountField = value;
    }

    /// <remarks/>
    [XmlElement("TaxTotalAmount")]
    public AmountType[] TaxTotalAmount
    {
        get => taxTotalAmountField;
        set => taxTotalAmountField = value;
    }
}

using System;
using System.Globalization;
using System.Linq;

using CrossIndustryInvoiceType = sellaRex.FacturX.Core.D22B.CrossIndustryInvoiceType;
using d22cct = sellaRex.FacturX.Core.D22B.CodeType;
using d22culct = sellaRex.FacturX.Core.D22B.CurrencyCodeType;
using d22dctct = sellaRex.FacturX.Core.D22B.DocumentCodeType;
using d22dctpct = sellaRex.FacturX.Core.D22B.DocumentContextParameterType;
using d22ctadtt = sellaRex.FacturX.Core.D22B.DateTimeTypeDateTimeString;
using d22ctdtt = sellaRex.FacturX.Core.D22B.DateTimeType;
using d22ctit = sellaRex.FacturX.Core.D22B.IDType;
using d22ctlot = sellaRex.FacturX.Core.D22B.LegalOrganizationType;
using d22ctnt = sellaRex.FacturX.Core.D22B.NoteType;
using d22ctptt = sellaRex.FacturX.Core.D22B.PercentType;
using d22ctqt = sellaRex.FacturX.Core.D22B.QuantityType;
using d22cttcct = sellaRex.FacturX.Core.D22B.TaxCategoryCodeType;
using d22cttt = sellaRex.FacturX.Core.D22B.TaxTypeCodeType;
using d22ctt = sellaRex.FacturX.Core.D22B.TextType;
using d22ctta = sellaRex.FacturX.Core.D22B.TradeAddressType;
using d22ctvt = sellaRex.FacturX.Core.D22B.TradeTaxType;
using d22edt = sellaRex.FacturX.Core.D22B.ExchangedDocumentType;
using d22edct = sellaRex.FacturX.Core.D22B.ExchangedDocumentContextType;
using d22ctct = sellaRex.FacturX.Core.D22B.CountryIDType;
using d22cuat = sellaRex.FacturX.Core.D22B.AmountType;
using d22edlit = sellaRex.FacturX.Core.D22B.DocumentLineDocumentType;
using d22lotts = sellaRex.FacturX.Core.D22B.LineTradeSettlementType;
using d22postt = sellaRex.FacturX.Core.D22B.TradeSettlementHeaderMonetarySummationType;
using d22sctlit = sellaRex.FacturX.Core.D22B.SupplyChainTradeLineItemType;
using d22sttt = sellaRex.FacturX.Core.D22B.SupplyChainTradeTransactionType;
using d22tlontsmst = sellaRex.FacturX.Core.D22B.TradeSettlementLineMonetarySummationType;
using d22tpt = sellaRex.FacturX.Core.D22B.TradePartyType;
using d22tptt = sellaRex.FacturX.Core.D22B.TradePriceType;
using d22tpt1 = sellaRex.FacturX.Core.D22B.TradePaymentTermsType;
using d22tr = sellaRex.FacturX.Core.D22B.TaxRegistrationType;

namespace sellaRex.FacturX.Core
{
    public static class CIIBuilderExtensions
    {
        public static CrossIndustryInvoiceType WithExchangedDocument(this CrossIndustryInvoiceType model, ExchangeDocumentBuildData data)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            if (model.ExchangedDocument == null)
                model.ExchangedDocument = new d22edt();

            model.ExchangedDocument.ID = new d22ctit()
            {
                Value = data.InvoiceNumber
            };
            model.ExchangedDocument.IssueDateTime = new d22ctdtt()
            {
                Item = new d22ctadtt
                {
                    Value = data.IssueDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
                    format = "102"
                }
            };
            model.ExchangedDocument.TypeCode = new d22dctct()
            {
                Value = ((int)data.TypeCode).ToString(CultureInfo.InvariantCulture),
                listAgencyID = null
            };
            if (model.ExchangedDocument.IncludedNote == null)
            {
                model.ExchangedDocument.IncludedNote = [
                    new d22ctnt()
                {
                    SubjectCode = [new d22cct(){ Value = data.ProcessingInstruction.Code }],
                    Content = [new d22ctt(){ Value = data.ProcessingInstruction.Value }]
                }
                ];
            }
            return model;
        }

        public static CrossIndustryInvoiceType WithExchangeDocumentContext(this CrossIndustryInvoiceType model, ExchangeDocumentContextBuildData data)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // Exchanged document context
            if (model.ExchangedDocumentContext == null)
                model.ExchangedDocumentContext = new d22edct();
            if (model.ExchangedDocumentContext.GuidelineSpecifiedDocumentContextParameter == null)
                model.ExchangedDocumentContext.GuidelineSpecifiedDocumentContextParameter = [];
            model.ExchangedDocumentContext.GuidelineSpecifiedDocumentContextParameter = model.ExchangedDocumentContext.GuidelineSpecifiedDocumentContextParameter.Concat([
                new d22dctpct()
                {
                    ID = new d22ctit()
                    {
                        Value = FacturXHelpers.Identifiers[data.Format]
                    }
                },
            ]).ToArray();

            // Supply chain trade transaction
            if (model.SupplyChainTradeTransaction == null)
                model.SupplyChainTradeTransaction = new d22sttt();

            // Trade delivery
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeDelivery == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeDelivery = new sellaRex.FacturX.Core.D22B.HeaderTradeDeliveryType();
            return model;
        }

        public static CrossIndustryInvoiceType WithHeaderTradeSettlement(this CrossIndustryInvoiceType model, HeaderTradeSettlementBuildData data)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // Supply chain trade transaction
            if (model.SupplyChainTradeTransaction == null)
                model.SupplyChainTradeTransaction = new d22sttt();

            // Trade settlement
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement = new sellaRex.FacturX.Core.D22B.HeaderTradeSettlementType();

            // Invoice Currency
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.InvoiceCurrencyCode = new d22culct()
            {
                Value = data.InvoiceCurrencyCode,
                listAgencyID = null
            };
            return model;
        }

        public static CrossIndustryInvoiceType WithSeller(this CrossIndustryInvoiceType model, SellerBuildData data)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // Supply chain trade transaction
            if (model.SupplyChainTradeTransaction == null)
                model.SupplyChainTradeTransaction = new d22sttt();

            // Seller
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement = new sellaRex.FacturX.Core.D22B.HeaderTradeAgreementType();
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty = new sellaRex.FacturX.Core.D22B.TradePartyType();
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.PostalTradeAddress == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.PostalTradeAddress = new sellaRex.FacturX.Core.D22B.TradeAddressType();
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.GlobalID == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.GlobalID = [];
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.GlobalID = model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.GlobalID.Concat([
                IdType(data.Siret, "0009")
            ]).ToArray();
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.Name = new d22ctt()
            {
                Value = data.CompanyName
            };
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.PostalTradeAddress.CountryID = new d22ctct()
            {
                Value = data.Address.CountryCode,
                schemeAgencyID = null
            };
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.SpecifiedTaxRegistration == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.SpecifiedTaxRegistration = [];
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.SpecifiedTaxRegistration = model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.SpecifiedTaxRegistration.Concat([
                new d22tr()
                {
                    ID = IdType(data.TaxIdentifier, "VA")
                },
            ]).ToArray();
            return model;
        }

        public static CrossIndustryInvoiceType WithBuyer(this CrossIndustryInvoiceType model, BuyerBuildData data)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // Supply chain trade transaction
            if (model.SupplyChainTradeTransaction == null)
                model.SupplyChainTradeTransaction = new d22sttt();

            // Buyer
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement = new sellaRex.FacturX.Core.D22B.HeaderTradeAgreementType();
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty = new sellaRex.FacturX.Core.D22B.TradePartyType();
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty.PostalTradeAddress == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty.PostalTradeAddress = new sellaRex.FacturX.Core.D22B.TradeAddressType();
            if(model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty.SpecifiedLegalOrganization == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty.SpecifiedLegalOrganization = new sellaRex.FacturX.Core.D22B.LegalOrganizationType();
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty.SpecifiedLegalOrganization.ID = IdType(data.Siren, "0002");
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty.Name = new d22ctt()
            {
                Value = data.CompanyName
            };
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty.PostalTradeAddress.CountryID = new d22ctct()
            {
                Value = data.Address.CountryCode
            };
            return model;
        }

        public static CrossIndustryInvoiceType AddLine(this CrossIndustryInvoiceType model, LineBuildData data)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // Supply chain trade transaction
            if (model.SupplyChainTradeTransaction == null)
                model.SupplyChainTradeTransaction = new d22sttt();

            if (model.SupplyChainTradeTransaction.IncludedSupplyChainTradeLineItem == null)
                model.SupplyChainTradeTransaction.IncludedSupplyChainTradeLineItem = [];

            var item = new d22sctlit()
            {
                // Line Metadata
                AssociatedDocumentLineDocument = new d22edlit()
                {
                    LineID = IdType(data.Id)
                },

                // Delivery metadata
                SpecifiedLineTradeDelivery = new sellaRex.FacturX.Core.D22B.LineTradeDeliveryType()
                {
                    BilledQuantity = new d22ctqt()
                    {
                        unitCode = data.UnitCode,
                        Value = data.BilledQuantity
                    }
                },

                // Settlement,
                SpecifiedLineTradeSettlement = new d22lotts()
                {
                    ApplicableTradeTax = [
                        new d22ctvt()
                        {
                            CategoryCode = new sellaRex.FacturX.Core.D22B.TaxCategoryCodeType()
                            {
                                Value = data.Vat.VatTypeCode,
                                listAgencyID = null
                            },
                            TypeCode = new sellaRex.FacturX.Core.D22B.TaxTypeCodeType()
                            {
                                Value = "VAT",
                                listAgencyID = null
                            },
                            RateApplicablePercent = new sellaRex.FacturX.Core.D22B.PercentType()
                            {
                                Value = data.Vat.RateApplicablePercent
                            }
                        }
                    ],
                    SpecifiedTradeSettlementLineMonetarySummation = new d22tlontsmst()
                    {
                        LineTotalAmount = [
                            AmountType(data.NetAmount)
                        ]
                    }
                },

                // Agreement,
                SpecifiedLineTradeAgreement = new sellaRex.FacturX.Core.D22B.LineTradeAgreementType()
                {
                    NetPriceProductTradePrice = new d22tptt()
                    {
                        ChargeAmount = [
                            AmountType(data.PriceDetails.ItemNetPrice)
                        ]
                    }
                },

                SpecifiedTradeProduct = new sellaRex.FacturX.Core.D22B.TradeProductType()
                {
                    Name = [
                        new d22ctt()
                        {
                            Value = data.Article.Name
                        }
                    ]
                }
            };

            model.SupplyChainTradeTransaction.IncludedSupplyChainTradeLineItem = model.SupplyChainTradeTransaction.IncludedSupplyChainTradeLineItem.Concat(
                [
                    item
                ]).ToArray();
            return model;
        }

        public static CrossIndustryInvoiceType WithHeaderMonetarySummation(this CrossIndustryInvoiceType model, MonetarySummationBuildData data)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // Supply chain trade transaction
            if (model.SupplyChainTradeTransaction == null)
                model.SupplyChainTradeTransaction = new d22sttt();

            // Trade settlement
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement = new sellaRex.FacturX.Core.D22B.HeaderTradeSettlementType();

            // Monetary summation
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation = new d22postt();

            // Grand Total Amount
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.GrandTotalAmount == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.GrandTotalAmount = [];
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.GrandTotalAmount = model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.GrandTotalAmount.Concat([
                AmountType(data.AmountWithVat)
            ]).ToArray();

            // Tax Exclusive Amount
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.TaxBasisTotalAmount == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.TaxBasisTotalAmount = [];
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.TaxBasisTotalAmount = model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.TaxBasisTotalAmount.Concat([
                AmountType(data.AmountWithoutVat)
            ]).ToArray();

            // Tax Total Amount
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.TaxTotalAmount == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.TaxTotalAmount = [];
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.TaxTotalAmount = model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.TaxTotalAmount.Concat([
                AmountType(data.Vat, data.CurrencyCode)
            ]).ToArray();

            // Line Total Amount
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.LineTotalAmount == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.LineTotalAmount = [];
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.LineTotalAmount = model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.LineTotalAmount.Concat([
                AmountType(data.NetLineSumAmount)
            ]).ToArray();

            // Due Payable Amount
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.DuePayableAmount == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.DuePayableAmount = [];
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.DuePayableAmount = model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.DuePayableAmount.Concat([
                AmountType(data.AmountToPay)
            ]).ToArray();
            return model;
        }

        public static CrossIndustryInvoiceType WithDueDate(this CrossIndustryInvoiceType model, DateTime dueDate)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            // Supply chain trade transaction
            if (model.SupplyChainTradeTransaction == null)
                model.SupplyChainTradeTransaction = new d22sttt();

            // Trade settlement
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement = new sellaRex.FacturX.Core.D22B.HeaderTradeSettlementType();

            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradePaymentTerms == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradePaymentTerms = [];
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradePaymentTerms = model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradePaymentTerms.Concat([
                new d22tpt1()
                {
                    DueDateDateTime = new d22ctdtt()
                    {
                        Item = new d22ctadtt
                        {
                            Value = dueDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
                            format = "102"
                        }
                    }
                }
            ]).ToArray();
            return model;
        }

        public static CrossIndustryInvoiceType WithPaymentTerms(this CrossIndustryInvoiceType model, string paymentTerms)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            if (paymentTerms == null)
                throw new ArgumentNullException(nameof(paymentTerms));

            // Supply chain trade transaction
            if (model.SupplyChainTradeTransaction == null)
                model.SupplyChainTradeTransaction = new d22sttt();

            // Trade settlement
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement = new sellaRex.FacturX.Core.D22B.HeaderTradeSettlementType();

            // Payment terms
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradePaymentTerms == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradePaymentTerms = [];

            model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradePaymentTerms = model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradePaymentTerms.Concat(
            [
                new d22tpt1()
                {
                    Description = [
                        new d22ctt()
                        {
                            Value = paymentTerms
                        }
                    ]
                }
            ]).ToArray();
            return model;
        }

        public static CrossIndustryInvoiceType WithVatBreakdown(this CrossIndustryInvoiceType model, VatBreakDownBuildData data)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // Supply chain trade transaction
            if (model.SupplyChainTradeTransaction == null)
                model.SupplyChainTradeTransaction = new d22sttt();

            // Trade settlement
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement = new sellaRex.FacturX.Core.D22B.HeaderTradeSettlementType();

            // Vat breakdowns
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.ApplicableTradeTax == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.ApplicableTradeTax = [];
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.ApplicableTradeTax = model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.ApplicableTradeTax.Concat(
            [
                new d22ctvt()
                {
                    CalculatedAmount = [
                        AmountType(data.VatCategoryTaxAmount)
                    ],
                    CategoryCode = new sellaRex.FacturX.Core.D22B.TaxCategoryCodeType()
                    {
                        Value = data.VatCategoryCode,
                        listAgencyID = null
                    },
                    BasisAmount = [
                        AmountType(data.VatCategoryTaxableAmount)
                    ],
                    RateApplicablePercent = new sellaRex.FacturX.Core.D22B.PercentType()
                    {
                        Value = data.ApplicableTaxRate
                    },
                    TypeCode = new sellaRex.FacturX.Core.D22B.TaxTypeCodeType()
                    {
                        Value = "VAT",
                        listAgencyID = null
                    }
                }
            ]).ToArray();
            return model;
        }

        static d22ctit IdType(string value, string schemeID = null)
        {
            return new d22ctit()
            {
                schemeID = schemeID,
                Value = value
            };
        }

        static d22cuat AmountType(decimal value, string currencyID=null)
        {
            return new d22cuat()
            {
                currencyID = currencyID,
                Value = value
            };
        }
    }
}

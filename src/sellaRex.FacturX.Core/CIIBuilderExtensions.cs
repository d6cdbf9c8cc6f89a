/*
 * Fills a CrossIndustryInvoiceType object graph through chainable extension methods. Each method
 * takes the model plus a build-data object or a plain value, and creates any missing intermediate
 * node on demand. It then writes its values and returns the same model instance, so calls can be
 * chained in any order without losing what earlier calls wrote. The methods share no state other
 * than the model itself. Some methods overwrite single values while others append to arrays, so
 * the appending ones add a duplicate entry when called twice. Dates are written as eight-digit
 * year-month-day strings in invariant culture, and identifiers and amounts are built through two
 * private helpers.
 */
using System;
using System.Globalization;
using System.Linq;

using sellaRex.FacturX.Core.D22B;
using sellaRex.FacturX.Core.Validator;

namespace sellaRex.FacturX.Core
{
    /// <summary>
    /// Every public method throws ArgumentNullException for a null model or a null argument before
    /// touching the graph. The one exception is WithDueDate, whose DateTime argument cannot be
    /// null.
    /// </summary>
    public static class CIIBuilderExtensions
    {
        /// <summary>
        /// Sets the document number, issue date and type code, and replaces any previous values on
        /// each call. The note is different: it is written only when the model has no notes yet, so
        /// a second call leaves the first processing instruction in place.
        /// </summary>
        public static CrossIndustryInvoiceType WithExchangedDocument(this CrossIndustryInvoiceType model, ExchangeDocumentBuildData data)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // The node is created only when absent, so fields set on an existing node are kept and
            // only the three properties below are replaced.
            if (model.ExchangedDocument == null)
                model.ExchangedDocument = new ExchangedDocumentType();

            model.ExchangedDocument.ID = new IDType()
            {
                Value = data.InvoiceNumber
            };
            // The invariant culture keeps the digits on the Gregorian calendar regardless of the
            // thread culture, and the format code tells readers how to parse the eight-digit
            // string.
            model.ExchangedDocument.IssueDateTime = new DateTimeType()
            {
                Item = new DateTimeTypeDateTimeString
                {
                    Value = data.IssueDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
                    format = FacturXConstants.DateSchemeId
                }
            };
            // The type code is the enum's underlying integer rendered as text. For example, a
            // member whose value is 12 becomes "12", not the member's name.
            model.ExchangedDocument.TypeCode = new DocumentCodeType()
            {
                Value = ((int)data.TypeCode).ToString(CultureInfo.InvariantCulture),
                listAgencyID = null
            };
            // data.ProcessingInstruction is read only on this branch, so its Code and Value matter
            // only for the first call on a model without notes.
            if (model.ExchangedDocument.IncludedNote == null)
            {
                model.ExchangedDocument.IncludedNote = [
                    new NoteType()
                {
                    // The subject code and the note text come from the same ProcessingInstruction
                    // object and form a single note entry.
                    SubjectCode = [new CodeType(){ Value = data.ProcessingInstruction.Code }],
                    Content = [new TextType(){ Value = data.ProcessingInstruction.Value }]
                }
                ];
            }
            return model;
        }

        /// <summary>
        /// Appends one guideline parameter whose ID is looked up in FacturXHelpers.Identifiers by
        /// data.Format. It also ensures the transaction and an empty header delivery node exist.
        /// Calling it twice adds a second parameter instead of replacing the first.
        /// </summary>
        public static CrossIndustryInvoiceType WithExchangeDocumentContext(this CrossIndustryInvoiceType model, ExchangeDocumentContextBuildData data)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // Exchanged document context
            if (model.ExchangedDocumentContext == null)
                model.ExchangedDocumentContext = new ExchangedDocumentContextType();
            // The null check gives Concat an empty sequence to start from, because Concat on a
            // null array would throw.
            if (model.ExchangedDocumentContext.GuidelineSpecifiedDocumentContextParameter == null)
                model.ExchangedDocumentContext.GuidelineSpecifiedDocumentContextParameter = [];
            // Concat followed by ToArray builds a new array holding the old entries plus the new
            // one, and assigns it back to the property. The previous array object itself is not
            // modified.
            model.ExchangedDocumentContext.GuidelineSpecifiedDocumentContextParameter = model.ExchangedDocumentContext.GuidelineSpecifiedDocumentContextParameter.Concat([
                new DocumentContextParameterType()
                {
                    // The identifier string depends only on data.Format, so two models built with
                    // the same format get the same guideline ID.
                    ID = new IDType()
                    {
                        Value = FacturXHelpers.Identifiers[data.Format]
                    }
                },
            ]).ToArray();

            // Supply chain trade transaction
            if (model.SupplyChainTradeTransaction == null)
                model.SupplyChainTradeTransaction = new SupplyChainTradeTransactionType();

            // Trade delivery
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeDelivery == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeDelivery = new HeaderTradeDeliveryType();
            // The delivery node is left empty here. Creating it only guarantees it is present in
            // the model.
            return model;
        }

        /// <summary>
        /// Ensures the settlement node exists and sets its currency code. Repeated calls overwrite
        /// the code rather than adding another one.
        /// </summary>
        public static CrossIndustryInvoiceType WithHeaderTradeSettlement(this CrossIndustryInvoiceType model, HeaderTradeSettlementBuildData data)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // Supply chain trade transaction
            if (model.SupplyChainTradeTransaction == null)
                model.SupplyChainTradeTransaction = new SupplyChainTradeTransactionType();

            // Trade settlement
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement = new HeaderTradeSettlementType();

            // Invoice Currency
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.InvoiceCurrencyCode = new CurrencyCodeType()
            {
                Value = data.InvoiceCurrencyCode,
                listAgencyID = null
            };
            // Other settlement content, such as tax breakdowns, payment terms and totals, is
            // filled by the separate With methods further down.
            return model;
        }

        /// <summary>
        /// Fills the seller party. Name and country are overwritten on every call, but the SIRET
        /// global ID and the VAT tax registration are appended, so a second call leaves two of
        /// each. data.Address is dereferenced and must be non-null.
        /// </summary>
        public static CrossIndustryInvoiceType WithSeller(this CrossIndustryInvoiceType model, SellerBuildData data)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // Supply chain trade transaction
            if (model.SupplyChainTradeTransaction == null)
                model.SupplyChainTradeTransaction = new SupplyChainTradeTransactionType();

            // Seller
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement = new HeaderTradeAgreementType();
            // The party and its postal address are created before any field is written, because
            // CountryID below is set on the address without further checks.
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty = new TradePartyType();
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.PostalTradeAddress == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.PostalTradeAddress = new TradeAddressType();
            // GlobalID may hold several identifiers. The SIRET is added with its scheme ID so it
            // can be told apart from other entries.
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.GlobalID == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.GlobalID = [];
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.GlobalID = model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.GlobalID.Concat([
                IdType(data.Siret, FacturXConstants.SiretSchemeId)
            ]).ToArray();
            // The seller's name is replaced, not appended, so the last call's CompanyName wins.
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.Name = new TextType()
            {
                Value = data.CompanyName
            };
            // Only the country code of the address is filled, and the agency attribute is left
            // null.
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.PostalTradeAddress.CountryID = new CountryIDType()
            {
                Value = data.Address.CountryCode,
                schemeAgencyID = null
            };
            // Each call adds one TaxRegistrationType carrying the VAT identifier with the VAT
            // scheme ID.
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.SpecifiedTaxRegistration == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.SpecifiedTaxRegistration = [];
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.SpecifiedTaxRegistration = model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.SellerTradeParty.SpecifiedTaxRegistration.Concat([
                new TaxRegistrationType()
                {
                    ID = IdType(data.TaxIdentifier, FacturXConstants.VatSchemeId)
                },
            ]).ToArray();
            return model;
        }

        /// <summary>
        /// Fills the buyer party. Unlike the seller method, every field here is assigned rather
        /// than appended, so repeated calls simply overwrite. data.Address must be non-null.
        /// </summary>
        public static CrossIndustryInvoiceType WithBuyer(this CrossIndustryInvoiceType model, BuyerBuildData data)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // Supply chain trade transaction
            if (model.SupplyChainTradeTransaction == null)
                model.SupplyChainTradeTransaction = new SupplyChainTradeTransactionType();

            // Buyer
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement = new HeaderTradeAgreementType();
            // Party and address are created first so the assignments below never dereference null.
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty = new TradePartyType();
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty.PostalTradeAddress == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty.PostalTradeAddress = new TradeAddressType();
            // The buyer's SIREN is stored in the legal organization node rather than in GlobalID,
            // where the seller method puts its SIRET.
            if(model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty.SpecifiedLegalOrganization == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty.SpecifiedLegalOrganization = new LegalOrganizationType();
            // A second call replaces the SIREN ID outright, because ID is a single value here.
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty.SpecifiedLegalOrganization.ID = IdType(data.Siren, FacturXConstants.SirenSchemeId);
            // The name is replaced on each call, just like the seller's name.
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty.Name = new TextType()
            {
                Value = data.CompanyName
            };
            // The country code is assigned without touching schemeAgencyID, so that attribute
            // stays at whatever the new object defaults to.
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeAgreement.BuyerTradeParty.PostalTradeAddress.CountryID = new CountryIDType()
            {
                Value = data.Address.CountryCode
            };
            return model;
        }

        /// <summary>
        /// Builds one complete line item from data and appends it after any existing lines, so
        /// lines appear in call order. Three calls produce three items. No check is made that line
        /// IDs are unique or that amounts agree with the header totals.
        /// </summary>
        public static CrossIndustryInvoiceType AddLine(this CrossIndustryInvoiceType model, LineBuildData data)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // Supply chain trade transaction
            if (model.SupplyChainTradeTransaction == null)
                model.SupplyChainTradeTransaction = new SupplyChainTradeTransactionType();

            // An empty array is needed as the starting point for Concat on the first line added.
            if (model.SupplyChainTradeTransaction.IncludedSupplyChainTradeLineItem == null)
                model.SupplyChainTradeTransaction.IncludedSupplyChainTradeLineItem = [];

            // Every node of the item is freshly created. Two lines built from the same data are
            // therefore separate objects that share no nested instance.
            var item = new SupplyChainTradeLineItemType()
            {
                // Line Metadata
                AssociatedDocumentLineDocument = new DocumentLineDocumentType()
                {
                    LineID = IdType(data.Id)
                },

                // Delivery metadata
                SpecifiedLineTradeDelivery = new LineTradeDeliveryType()
                {
                    BilledQuantity = new QuantityType()
                    {
                        unitCode = data.UnitCode,
                        Value = data.BilledQuantity
                    }
                },

                // Settlement,
                SpecifiedLineTradeSettlement = new LineTradeSettlementType()
                {
                    ApplicableTradeTax = [
                        new TradeTaxType()
                        {
                            // The category and rate come from data.Vat, while the tax type is
                            // fixed to "VAT" for every line. data.Vat must be non-null, as must
                            // PriceDetails and Article further down.
                            CategoryCode = new TaxCategoryCodeType()
                            {
                                Value = data.Vat.VatTypeCode,
                                listAgencyID = null
                            },
                            TypeCode = new TaxTypeCodeType()
                            {
                                Value = "VAT",
                                listAgencyID = null
                            },
                            RateApplicablePercent = new PercentType()
                            {
                                Value = data.Vat.RateApplicablePercent
                            }
                        }
                    ],
                    SpecifiedTradeSettlementLineMonetarySummation = new TradeSettlementLineMonetarySummationType()
                    {
                        LineTotalAmount = [
                            AmountType(data.NetAmount)
                        ]
                    }
                },

                // Agreement,
                SpecifiedLineTradeAgreement = new LineTradeAgreementType()
                {
                    NetPriceProductTradePrice = new TradePriceType()
                    {
                        ChargeAmount = [
                            AmountType(data.PriceDetails.ItemNetPrice)
                        ]
                    }
                },

                SpecifiedTradeProduct = new TradeProductType()
                {
                    Name = [
                        new TextType()
                        {
                            // Only the article name is copied into the product node.
                            Value = data.Article.Name
                        }
                    ]
                }
            };

            // Replaces the line array with a new one that is one item longer.
            model.SupplyChainTradeTransaction.IncludedSupplyChainTradeLineItem = model.SupplyChainTradeTransaction.IncludedSupplyChainTradeLineItem.Concat(
                [
                    item
                ]).ToArray();
            return model;
        }

        /// <summary>
        /// Appends one amount to each of the five header total arrays. Calling it twice leaves two
        /// entries in every array. Only the tax total carries a currency ID, taken from
        /// data.CurrencyCode; the other four amounts have a null currency ID.
        /// </summary>
        public static CrossIndustryInvoiceType WithHeaderMonetarySummation(this CrossIndustryInvoiceType model, MonetarySummationBuildData data)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // Supply chain trade transaction
            if (model.SupplyChainTradeTransaction == null)
                model.SupplyChainTradeTransaction = new SupplyChainTradeTransactionType();

            // Trade settlement
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement = new HeaderTradeSettlementType();

            // Monetary summation
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation = new TradeSettlementHeaderMonetarySummationType();

            // Grand Total Amount
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.GrandTotalAmount == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.GrandTotalAmount = [];
            // The grand total comes from AmountWithVat.
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.GrandTotalAmount = model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.GrandTotalAmount.Concat([
                AmountType(data.AmountWithVat)
            ]).ToArray();

            // Tax Exclusive Amount
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.TaxBasisTotalAmount == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.TaxBasisTotalAmount = [];
            // The tax basis total comes from AmountWithoutVat.
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.TaxBasisTotalAmount = model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.TaxBasisTotalAmount.Concat([
                AmountType(data.AmountWithoutVat)
            ]).ToArray();

            // Tax Total Amount
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.TaxTotalAmount == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.TaxTotalAmount = [];
            // This is the only amount in the summation that is passed a currency code.
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.TaxTotalAmount = model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.TaxTotalAmount.Concat([
                AmountType(data.Vat, data.CurrencyCode)
            ]).ToArray();

            // Line Total Amount
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.LineTotalAmount == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.LineTotalAmount = [];
            // The header line total comes from NetLineSumAmount, a value supplied in data rather
            // than summed from the line items.
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.LineTotalAmount = model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.LineTotalAmount.Concat([
                AmountType(data.NetLineSumAmount)
            ]).ToArray();

            // Due Payable Amount
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.DuePayableAmount == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.DuePayableAmount = [];
            // The due payable amount comes from AmountToPay.
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.DuePayableAmount = model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradeSettlementHeaderMonetarySummation.DuePayableAmount.Concat([
                AmountType(data.AmountToPay)
            ]).ToArray();
            return model;
        }

        /// <summary>
        /// Appends a payment terms entry holding only the due date. Because WithPaymentTerms
        /// appends its own entry holding only a description, calling both produces two separate
        /// TradePaymentTermsType entries rather than one combined entry.
        /// </summary>
        public static CrossIndustryInvoiceType WithDueDate(this CrossIndustryInvoiceType model, DateTime dueDate)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            // Supply chain trade transaction
            if (model.SupplyChainTradeTransaction == null)
                model.SupplyChainTradeTransaction = new SupplyChainTradeTransactionType();

            // Trade settlement
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement = new HeaderTradeSettlementType();

            // The array is initialised to empty so the first Concat has something to extend.
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradePaymentTerms == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradePaymentTerms = [];
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradePaymentTerms = model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradePaymentTerms.Concat([
                new TradePaymentTermsType()
                {
                    // The due date uses the same eight-digit invariant-culture format and format
                    // code as the issue date.
                    DueDateDateTime = new DateTimeType()
                    {
                        Item = new DateTimeTypeDateTimeString
                        {
                            Value = dueDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
                            format = FacturXConstants.DateSchemeId
                        }
                    }
                }
            ]).ToArray();
            return model;
        }

        /// <summary>
        /// Appends a payment terms entry whose only content is the given text. An empty string is
        /// accepted; only null is rejected.
        /// </summary>
        public static CrossIndustryInvoiceType WithPaymentTerms(this CrossIndustryInvoiceType model, string paymentTerms)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            if (paymentTerms == null)
                throw new ArgumentNullException(nameof(paymentTerms));

            // Supply chain trade transaction
            if (model.SupplyChainTradeTransaction == null)
                model.SupplyChainTradeTransaction = new SupplyChainTradeTransactionType();

            // Trade settlement
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement = new HeaderTradeSettlementType();

            // Payment terms
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradePaymentTerms == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradePaymentTerms = [];

            // A new entry is added on each call instead of writing into an existing one, so each
            // text ends up in its own TradePaymentTermsType.
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradePaymentTerms = model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.SpecifiedTradePaymentTerms.Concat(
            [
                new TradePaymentTermsType()
                {
                    // Description is an array, but the method always places exactly one text in
                    // it.
                    Description = [
                        new TextType()
                        {
                            Value = paymentTerms
                        }
                    ]
                }
            ]).ToArray();
            return model;
        }

        /// <summary>
        /// Appends one header tax entry per call, so it should be called once per VAT category.
        /// Nothing is compared against the line items or the header tax total.
        /// </summary>
        public static CrossIndustryInvoiceType WithVatBreakdown(this CrossIndustryInvoiceType model, VatBreakDownBuildData data)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // Supply chain trade transaction
            if (model.SupplyChainTradeTransaction == null)
                model.SupplyChainTradeTransaction = new SupplyChainTradeTransactionType();

            // Trade settlement
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement = new HeaderTradeSettlementType();

            // Vat breakdowns
            if (model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.ApplicableTradeTax == null)
                model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.ApplicableTradeTax = [];
            // Each entry carries the tax amount, category code, taxable basis and rate from data.
            // Its type is fixed to "VAT".
            model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.ApplicableTradeTax = model.SupplyChainTradeTransaction.ApplicableHeaderTradeSettlement.ApplicableTradeTax.Concat(
            [
                new TradeTaxType()
                {
                    CalculatedAmount = [
                        AmountType(data.VatCategoryTaxAmount)
                    ],
                    CategoryCode = new TaxCategoryCodeType()
                    {
                        Value = data.VatCategoryCode,
                        listAgencyID = null
                    },
                    BasisAmount = [
                        AmountType(data.VatCategoryTaxableAmount)
                    ],
                    RateApplicablePercent = new PercentType()
                    {
                        Value = data.ApplicableTaxRate
                    },
                    TypeCode = new TaxTypeCodeType()
                    {
                        Value = "VAT",
                        listAgencyID = null
                    }
                }
            ]).ToArray();
            return model;
        }

        /// <summary>
        /// Wraps a string in an IDType. When no scheme is given, schemeID stays null, which is how
        /// line IDs are built.
        /// </summary>
        static IDType IdType(string value, string schemeID = null)
        {
            return new IDType()
            {
                schemeID = schemeID,
                Value = value
            };
        }

        /// <summary>
        /// The helper has the same name as the type it returns. Inside it, new AmountType() still
        /// refers to the type, because new needs a type name. The currency ID defaults to null
        /// unless a code is passed.
        /// </summary>
        static AmountType AmountType(decimal value, string currencyID=null)
        {
            return new AmountType()
            {
                currencyID = currencyID,
                Value = value
            };
        }
    }
}

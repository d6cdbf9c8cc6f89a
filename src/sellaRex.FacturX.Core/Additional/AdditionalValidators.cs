/*
 * Runs extra checks on a parsed Factur-X invoice model. One validator checks the seller's and
 * buyer's identifiers and addressing lines, and another checks that the seller postal address is
 * present. AddressinglinesValidator first gets the invoice's processing instruction from
 * ProcessingInstructionValidator. It then handles the seller and then the buyer: it extracts
 * SIREN, SIRET, routing code and addressing line (the line through
 * ExtractAddressinglineAndValidate) and hands the assembled FacturXAddressingline to a callback
 * carried by the AdditionalValidationContext. The first failing step ends the run and its
 * FacturXValidationResult is returned. Two IFeatureManager flags change behaviour: one decides
 * whether an unrecognized processing instruction fails or defaults to B2B, the other switches the
 * addressing-line checks on.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using sellaRex.FacturX.Core.CIIExtensions;
using Microsoft.Extensions.Logging;
using Microsoft.FeatureManagement;

namespace sellaRex.FacturX.Core.Validator
{
    /// <summary>
    /// Container for the validator classes, which are declared as nested types; it has no members
    /// of its own.
    /// </summary>
    static class AdditionalValidators
    {
        /// <summary>
        /// Implements IAdditionalValidator for the identifier and addressing-line rules; the logger
        /// is written to only just before throwing on an unexpected callback result.
        /// </summary>
        public class AddressinglinesValidator(ProcessingInstructionValidator piValidator, ExtractAddressinglineAndValidate addressinglinesValidator, ILogger<AddressinglinesValidator> logger) : IAdditionalValidator
        {
            private readonly ProcessingInstructionValidator _piValidator = piValidator;
            private readonly ExtractAddressinglineAndValidate _addressinglinesValidator = addressinglinesValidator;
            private readonly ILogger _logger = logger;

            /// <summary>
            /// Runs the steps strictly in order: processing instruction, seller extraction, seller
            /// callback, buyer extraction, buyer callback. The processing instruction from the
            /// first step is passed to the later steps because it decides whether a buyer SIREN or
            /// addressing line is required. Returns Valid only when all five steps succeed.
            /// </summary>
            public async Task<FacturXValidationResult> Validate(AdditionalValidationContext context, CancellationToken cancellationToken = default)
            {
                // A failed processing-instruction check returns at once; the instruction paired
                // with it is Unknown and is not used.
                var (piResult, processingInstruction) = await _piValidator.Validate(context, cancellationToken);
                if (!piResult.IsValid)
                {
                    return piResult;
                }

                // Only the seller half sits in this try block, so the exception mapping below
                // covers seller extraction and the seller callback but not the buyer steps.
                try
                {
                    // isSeller true makes a blank SIREN and a blank addressing line errors
                    // whatever the processing instruction is.
                    var (sellerAddressingLine, sellerValidation) = await ExtractAddressingline(context.Model.GetSeller(), context.Language, true, processingInstruction, cancellationToken);
                    if (!sellerValidation.IsValid)
                    {
                        return sellerValidation;
                    }

                    // ExtractAddressingline returns a non-null line whenever its validation is
                    // valid, which the null-forgiving operator relies on. The callback comes from
                    // the caller through the context and answers with a
                    // FacturXSellerValidationResult.
                    var sellerResult = await context.SellerAddressinglineValidator(sellerAddressingLine!, processingInstruction, cancellationToken);
                    if (sellerResult != FacturXSellerValidationResult.Success)
                    {

                        // Each non-Success value becomes a result here; InvalidUnknown, numeric
                        // value 0, falls to the default branch.
                        switch (sellerResult)
                        {
                            // A rejected seller line is reported with the
                            // ClientUnauthorizedForSiren message.
                            case FacturXSellerValidationResult.InvalidAddressingline:
                                return SellerValidationUnknownAddressingLineError(context, sellerAddressingLine);

                            case FacturXSellerValidationResult.MissingRegimeDeclaration:
                                return SellerValidationMissingRegimeError(context);

                            // SellerValidationUnknownError logs and throws instead of returning.
                            default:
                                return SellerValidationUnknownError(sellerAddressingLine!, sellerResult.ToString());
                        }
                    }
                }
                catch (ArgumentException ex) when (ex is not ArgumentOutOfRangeException)
                {
                    // Reached when seller extraction or the seller callback throws an
                    // ArgumentException; it is reported as a missing seller SIREN. The filter
                    // excludes ArgumentOutOfRangeException so the exception raised by
                    // SellerValidationUnknownError reaches the caller instead of becoming this
                    // error.
                    return SirenIsMandatoryError(true, context.Language);
                }

                // isSeller false: the buyer SIREN and addressing line may be blank unless
                // ProcessingInstruction.IsBuyerMandatory() is true.
                var (buyerAddressingLine, buyerValidation) = await ExtractAddressingline(context.Model.GetBuyer(), context.Language, false, processingInstruction, cancellationToken);
                if (!buyerValidation.IsValid)
                {
                    return buyerValidation;
                }

                // Same callback pattern as the seller, but no exception is caught around it.
                var buyerResult = await context.BuyerAddressinglineValidator(buyerAddressingLine!, processingInstruction, cancellationToken);
                if (buyerResult != FacturXBuyerValidationResult.Success)
                {

                    switch (buyerResult)
                    {
                        case FacturXBuyerValidationResult.InvalidAddressingline:
                            // The whole extraction tuple is passed; only its first item, the
                            // addressing line, appears in the message.
                            return BuyerInvalidAddressinglineError(context, (buyerAddressingLine, buyerValidation));
                        default:
                            return BuyerValidationUnknownError(buyerAddressingLine!, buyerResult.ToString());
                    }
                }
                return FacturXValidationResult.Valid();
            }

            /// <summary>
            /// Maps a buyer InvalidAddressingline callback result to the BuyerNotVatSubjected
            /// message, adding a localized detail that interpolates the FacturXAddressingline from
            /// the tuple's first item.
            /// </summary>
            private static FacturXValidationResult BuyerInvalidAddressinglineError(AdditionalValidationContext context, (FacturXAddressingline?, FacturXValidationResult) buyerAddressingLine)
            {
                return FacturXValidationResult.FromFailure(
                    FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.BuyerNotVatSubjected, context.Language),
                    dynamicParameters: new Dictionary<string, string>
                    {
                        {
                            "buyer-addressingline",
                            context.Language switch
                            {
                                FacturXValidationErrors.Language.FR => $"Ligne d'adressage '{buyerAddressingLine.Item1}'",
                                _ => $"Addressing line '{buyerAddressingLine.Item1}'"
                            }
                        }
                    });
            }

            /// <summary>
            /// Logs the unexpected enum name and throws; the declared return type only lets callers
            /// write it inside a return statement.
            /// </summary>
            private FacturXValidationResult BuyerValidationUnknownError(FacturXAddressingline addressingline, string result)
            {
                _logger.LogError("Unknown buyer validation result '{Result}' for addressing line '{AddressingLine}'", result, addressingline);
                throw new ArgumentOutOfRangeException(nameof(result), result, "Unexpected buyer validation result");
            }

            /// <summary>
            /// Failure with no dynamic parameters, used when the seller callback reports
            /// MissingRegimeDeclaration.
            /// </summary>
            private static FacturXValidationResult SellerValidationMissingRegimeError(AdditionalValidationContext context)
            {
                return FacturXValidationResult.FromFailure(
                    FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.SellerMissingRegimeDeclaration, context.Language),
                    dynamicParameters: null);
            }

            private static FacturXValidationResult SellerValidationUnknownAddressingLineError(AdditionalValidationContext context, FacturXAddressingline addressingline)
            {
                return FacturXValidationResult.FromFailure(
                    FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.ClientUnauthorizedForSiren, context.Language),
                    dynamicParameters: new Dictionary<string, string>
                    {
                        { "seller-addressingline" , context.Language switch {
                            FacturXValidationErrors.Language.FR => $"Ligne d'adressage '{addressingline}'",
                            _ => $"Addressing line '{addressingline}'"
                        } }
                    });
            }

            /// <summary>
            /// Seller counterpart of BuyerValidationUnknownError; its ArgumentOutOfRangeException
            /// passes through the catch filter in Validate.
            /// </summary>
            private FacturXValidationResult SellerValidationUnknownError(FacturXAddressingline addressingline, string result)
            {
                _logger.LogError("Unknown seller validation result '{Result}' for addressing line '{AddressingLine}'", result, addressingline);
                throw new ArgumentOutOfRangeException(nameof(result), result, "Unexpected seller validation result");
            }

            /// <summary>
            /// Builds a FacturXAddressingline for one party in three checked steps, SIREN, SIRET,
            /// then addressing line. It stops at the first invalid step and returns a null line
            /// with that step's result. The routing code is copied from the actor without any
            /// check.
            /// </summary>
            private async Task<(FacturXAddressingline? addressingline, FacturXValidationResult validation)> ExtractAddressingline(ICIIActor actorNode, FacturXValidationErrors.Language language, bool isSeller, ProcessingInstruction processingInstruction, CancellationToken cancellationToken)
            {
                var (siren, sirenValidation) = ExtractSiren(actorNode, language, isSeller, processingInstruction);
                if (!sirenValidation.IsValid)
                {
                    return (null, sirenValidation);
                }

                // The SIREN returned above, which can be null or blank for an optional buyer, is
                // what the SIRET prefix is compared with.
                var (siret, siretValidation) = ExtractSiret(actorNode, language, siren, isSeller);
                if (!siretValidation.IsValid)
                {
                    return (null, siretValidation);
                }

                var routingCode = actorNode.RoutingCode;
                // When valid, the string returned is the actor's ElectronicAddress unchanged,
                // which can be null when the feature flag is off or a blank buyer line is allowed.
                var (addressinglineValidation, addressingline) = await _addressinglinesValidator.ExtractAndValidate(actorNode, language, isSeller, processingInstruction, cancellationToken);
                if (!addressinglineValidation.IsValid)
                {
                    return (null, addressinglineValidation);
                }
                var extracted = new FacturXAddressingline(siren, siret, routingCode, addressingline!);
                return (extracted, FacturXValidationResult.Valid());
            }

            /// <summary>
            /// Reads the SIREN from ICIIActor.Identifier. A blank value fails for the seller, or
            /// for the buyer when the processing instruction makes the buyer mandatory; otherwise
            /// the blank value is returned as valid. A non-blank value must pass
            /// FacturXHelpers.IsNineDigits.
            /// </summary>
            private static (string?, FacturXValidationResult) ExtractSiren(ICIIActor cii, FacturXValidationErrors.Language language, bool isSeller, ProcessingInstruction processingInstruction)
            {
                var siren = cii.Identifier;
                if (string.IsNullOrWhiteSpace(siren))
                {
                    if (isSeller || processingInstruction.IsBuyerMandatory())
                    {
                        return (null, SirenIsMandatoryError(isSeller, language));
                    }
                }

                // Blank values skip the format check, so an optional buyer with no SIREN reaches
                // the valid return. Example: '12345678' is rejected and the message reports length
                // 8.
                if (!string.IsNullOrWhiteSpace(siren)
                    && !FacturXHelpers.IsNineDigits(siren))
                {
                    return (null, SirenIsMalformedError(isSeller, language, siren));
                }
                return (siren, FacturXValidationResult.Valid());
            }

            /// <summary>
            /// An absent SIRET is accepted for seller and buyer alike. A present one must pass
            /// FacturXHelpers.IsFourteenDigits and begin with the SIREN.
            /// </summary>
            private static (string?, FacturXValidationResult) ExtractSiret(ICIIActor cii, FacturXValidationErrors.Language language, string? siren, bool isSeller)
            {
                var siret = cii.Siret;

                if (!string.IsNullOrWhiteSpace(siret))
                {
                    if (!FacturXHelpers.IsFourteenDigits(siret))
                    {
                        return (null, SiretIsMalformedIncorrectLengthError(isSeller, language));
                    }

                    // Example: with SIREN '123456789', SIRET '12345678900012' passes because its
                    // first nine characters are '123456789', while '98765432100012' yields the
                    // mismatch error. The length check above runs before this comparison.
                    if (siret.Substring(0, 9) != siren)
                    {
                        return (null, SiretDoesntMatchSirenError(isSeller, language, siren!, siret));
                    }
                }
                return (siret, FacturXValidationResult.Valid());
            }

            /// <summary>
            /// Chooses the seller or buyer message name; the localized 'node-null' detail is the
            /// same for both.
            /// </summary>
            private static FacturXValidationResult SirenIsMandatoryError(bool isSeller, FacturXValidationErrors.Language language)
            {
                if (isSeller)
                {
                    return FacturXValidationResult.FromFailure(
                          FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.SellerSirenMandatory, language),
                          new Dictionary<string, string>
                          {
                              { "node-null", language switch {
                                    FacturXValidationErrors.Language.FR => $"Le SIREN est nul",
                                    _ => $"The expected SIREN node is null"
                                    }
                              }
                          });
                }
                return FacturXValidationResult.FromFailure(
                    FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.BuyerSirenMandatory, language),
                    new Dictionary<string, string>
                    {
                              { "node-null", language switch {
                                    FacturXValidationErrors.Language.FR => $"Le SIREN est nul",
                                    _ => $"The expected SIREN node is null"
                                    }
                              }
                    });
            }

            /// <summary>
            /// The detail carries only the length of the rejected SIREN, taken once before the
            /// seller/buyer branch.
            /// </summary>
            private static FacturXValidationResult SirenIsMalformedError(bool isSeller, FacturXValidationErrors.Language language, string siren)
            {
                var sirenLength = siren.Length;
                if (isSeller)
                {
                    return FacturXValidationResult.FromFailure(
                          FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.SellerSirenMalformed, language),
                          new Dictionary<string, string>
                          {
                              { "invalid-format", language switch {
                                  FacturXValidationErrors.Language.FR => $"Longueur de SIREN invalide '{sirenLength}'",
                                  _ => $"Invalid SIREN length '{sirenLength}'"}
                               }
                          });
                }
                return FacturXValidationResult.FromFailure(
                    FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.BuyerSirenMalformed, language),
                    new Dictionary<string, string>
                    {
                              { "invalid-format", language switch {
                                  FacturXValidationErrors.Language.FR => $"Longueur de SIREN invalide '{sirenLength}'",
                                  _ => $"Invalid SIREN length '{sirenLength}'"}
                               }
                    });
            }

            /// <summary>
            /// Length failure for a SIRET; both parties get the same localized 'invalid-format'
            /// detail, without the value.
            /// </summary>
            private static FacturXValidationResult SiretIsMalformedIncorrectLengthError(bool isSeller, FacturXValidationErrors.Language language)
            {
                if (isSeller)
                {
                    return FacturXValidationResult.FromFailure(
                          FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.SellerSiretMalformed, language),
                          new Dictionary<string, string>
                          {
                              { "invalid-format", language switch {
                                  FacturXValidationErrors.Language.FR => $"Longueur de SIRET invalide",
                                  _ => $"Invalid SIRET length"}
                                }
                          });
                }
                return FacturXValidationResult.FromFailure(
                    FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.BuyerSiretMalformed, language),
                    new Dictionary<string, string>
                    {
                              { "invalid-format", language switch {
                                  FacturXValidationErrors.Language.FR => $"Longueur de SIRET invalide",
                                  _ => $"Invalid SIRET length"}
                              }
                    });
            }

            /// <summary>
            /// Reuses the SellerSiretMalformed or BuyerSiretMalformed message name, with a detail
            /// quoting both the SIRET and the SIREN.
            /// </summary>
            private static FacturXValidationResult SiretDoesntMatchSirenError(bool isSeller, FacturXValidationErrors.Language language, string siren, string siret)
            {
                if (isSeller)
                {
                    return FacturXValidationResult.FromFailure(
                          FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.SellerSiretMalformed, language),
                          new Dictionary<string, string>
                          {
                              { "invalid-format", language switch {
                                  FacturXValidationErrors.Language.FR => "SIRET '" + siret + "' ne corresponde pas au SIREN '" + siren + "'",
                                  _ => "SIRET '" + siret + "' do not match with SIREN '" + siren + "'"}
                              }
                          });
                }
                return FacturXValidationResult.FromFailure(
                    FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.BuyerSiretMalformed, language),
                    new Dictionary<string, string>
                    {
                              { "invalid-format", language switch {
                                  FacturXValidationErrors.Language.FR => "SIRET '" + siret + "' ne correspond pas au SIREN '" + siren + "'",
                                  _ => "SIRET '" + siret + "' does not match with SIREN '" + siren + "'"}
                              }
                    });
            }
        }

        /// <summary>
        /// Resolves the invoice header's processing instruction and decides what an unrecognized
        /// one means.
        /// </summary>
        public sealed class ProcessingInstructionValidator(IFeatureManager featureManager)
        {
            private readonly IFeatureManager _featureManager = featureManager;

            /// <summary>
            /// Returns the mapped instruction with a valid result. When the code maps to Unknown,
            /// the ValidateProcessingInstruction flag decides: with the flag off the invoice is
            /// treated as B2B and passes, with it on the result is a ProcessingInstructionMandatory
            /// failure paired with Unknown. Example: an Unknown header code with the flag off
            /// yields (Valid, B2B).
            /// </summary>
            public async Task<(FacturXValidationResult, ProcessingInstruction)> Validate(AdditionalValidationContext context, CancellationToken cancellationToken = default)
            {
                var header = context.Model.GetHeader();
                var processingInstruction = MapProcessingInstruction(header.ProcessingInstructionCode);
                if (processingInstruction == ProcessingInstruction.Unknown)
                {
                    if (!await _featureManager.IsEnabledAsync("ValidateProcessingInstruction", cancellationToken))
                    {
                        // mode B2B par défaut
                        processingInstruction = ProcessingInstruction.B2B;
                    }
                    else
                    {
                        // The detail quotes the header's raw ProcessingInstructionValue so the
                        // unrecognized text is visible.
                        return (FacturXValidationResult.FromFailure(
                            FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.ProcessingInstructionMandatory, context.Language),
                            new Dictionary<string, string>
                            {
                                { "invoice-processingInstruction", context.Language switch {
                                      FacturXValidationErrors.Language.FR => "Intruction de traitement '" + header.ProcessingInstructionValue + "'",
                                      _ => "Processing instruction '" + header.ProcessingInstructionValue + "'"
                                    }
                                }
                            }), ProcessingInstruction.Unknown);
                    }
                }

                return (FacturXValidationResult.Valid(), processingInstruction);
            }

            /// <summary>
            /// Maps each CII member to the ProcessingInstruction member of the same name; any value
            /// outside the listed members also becomes Unknown.
            /// </summary>
            private static ProcessingInstruction MapProcessingInstruction(CIIProcessingInstruction processingInstructionCode)
            {
                switch (processingInstructionCode)
                {
                    case CIIProcessingInstruction.B2B:
                        return ProcessingInstruction.B2B;
                    case CIIProcessingInstruction.B2C:
                        return ProcessingInstruction.B2C;
                    case CIIProcessingInstruction.B2BINT:
                        return ProcessingInstruction.B2BINT;
                    case CIIProcessingInstruction.OUTOFSCOPE:
                        return ProcessingInstruction.OUTOFSCOPE;
                    case CIIProcessingInstruction.ARCHIVEONLY:
                        return ProcessingInstruction.ARCHIVEONLY;
                    case CIIProcessingInstruction.Unknown:
                        return ProcessingInstruction.Unknown;
                    default:
                        return ProcessingInstruction.Unknown;
                }
            }
        }

        /// <summary>
        /// Reads a party's electronic address and, when the ValidateAddressingline feature flag is
        /// on, checks it against the party's SIREN.
        /// </summary>
        public sealed class ExtractAddressinglineAndValidate(IFeatureManager featureManager)
        {
            private readonly IFeatureManager _featureManager = featureManager;

            /// <summary>
            /// With the flag off, ElectronicAddress is returned as valid with no check. With it on,
            /// a blank line fails for the seller or a mandatory buyer, and a non-empty line must
            /// begin with the actor's Identifier. On failure the string part is null.
            /// </summary>
            public async Task<(FacturXValidationResult, string?)> ExtractAndValidate(ICIIActor actor, FacturXValidationErrors.Language language, bool isSeller, ProcessingInstruction processingInstruction, CancellationToken cancellationToken = default)
            {
                var addressingline = actor.ElectronicAddress;
                if (await _featureManager.IsEnabledAsync("ValidateAddressingline", cancellationToken))
                {
                    if (string.IsNullOrWhiteSpace(addressingline))
                    {
                        // A blank buyer line under a non-mandatory instruction falls through; if
                        // it is null or empty it also skips the prefix check below and is returned
                        // as valid.
                        if (isSeller || processingInstruction.IsBuyerMandatory())
                        {
                            return EmptyAddressinglineError(language, isSeller);
                        }
                    }
                    if (!string.IsNullOrEmpty(addressingline))
                    {
                        // A nine-character line must start with the Identifier, and a longer one
                        // with the Identifier followed by an underscore, compared
                        // case-insensitively; shorter non-empty lines are not compared. Example:
                        // with Identifier '123456789', '123456789' and '123456789_SERVICE' pass,
                        // and '123456789SERVICE' fails.
                        if ((addressingline.Length == 9
                            && !addressingline.StartsWith(actor.Identifier, StringComparison.OrdinalIgnoreCase))
                            || (addressingline.Length > 9
                            && !addressingline.StartsWith(actor.Identifier + "_", StringComparison.OrdinalIgnoreCase)))
                        {
                            return AddressinglineDoesntMatchWithSiren(actor.Identifier, addressingline, language, isSeller);
                        }
                    }
                }

                return (FacturXValidationResult.Valid(), addressingline);
            }

            /// <summary>
            /// Builds the mismatch failure under the seller-addressingline or buyer-addressingline
            /// key, quoting both values; the string part is null.
            /// </summary>
            private static (FacturXValidationResult, string?) AddressinglineDoesntMatchWithSiren(string siren, string addressingline, FacturXValidationErrors.Language language, bool isSeller)
            {
                if (isSeller)
                {
                    return (
                        FacturXValidationResult.FromFailure(
                             FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.SellerAddressingLineDoesntMatch, language),
                            new Dictionary<string, string>
                            {
                                { "seller-addressingline", language switch {
                                        FacturXValidationErrors.Language.FR => "La ligne d'adressage '" + addressingline + "' n'est pas compatible avec le SIREN du vendeur '" + siren + "'.",
                                        _ => "The addressing line '" + addressingline + "' does not match seller SIREN '" + siren + "'."}
                                }
                            }), null);
                }
                return (
                     FacturXValidationResult.FromFailure(
                          FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.BuyerAddressingLineDoesntMatch, language),
                     new Dictionary<string, string>
                     {
                        { "buyer-addressingline", language switch {
                                FacturXValidationErrors.Language.FR => "La ligne d'adressage '" + addressingline + "' n'est pas compatible avec le SIREN de l'acheteur " + siren + "'.",
                                _ => "The addressing line '" + addressingline + "' does not match buyer SIREN " + siren + "'."}
                        }
                     }), null);

            }

            /// <summary>
            /// Mandatory-line failure for seller or buyer, under the same keys as the mismatch
            /// error.
            /// </summary>
            private static (FacturXValidationResult, string?) EmptyAddressinglineError(FacturXValidationErrors.Language language, bool isSeller)
            {
                if (isSeller)
                {
                    return (
                        FacturXValidationResult.FromFailure(
                            FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.SellerAddressingLineMandatory, language),
                            new Dictionary<string, string>()
                            {
                                { "seller-addressingline", language switch {
                                        FacturXValidationErrors.Language.FR => $"La ligne d'adressage est nulle",
                                        _ => $"The addressing line is null"}
                                }
                            }), null);
                }
                return (
                    FacturXValidationResult.FromFailure(
                            FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.BuyerAddressingLineMandatory, language),
                            new Dictionary<string, string>()
                            {
                                { "buyer-addressingline", language switch {
                                        FacturXValidationErrors.Language.FR => $"La ligne d'adressage est nulle",
                                        _ => $"The addressing line is null"}
                                }
                            }), null);
            }
        }

        // Validator for BT-35, BT-37, BT-38, BT-40 (seller postal address fields)
        public class SellerPostalAddressValidator : IAdditionalValidator
        {
            /// <summary>
            /// Completes synchronously and returns its result through Task.FromResult.
            /// </summary>
            public Task<FacturXValidationResult> Validate(AdditionalValidationContext context, CancellationToken cancellationToken = default)
            {
                // The null-conditional chain makes a missing transaction, agreement, seller party
                // or address count as missing fields instead of throwing.
                var address = context.Model.SupplyChainTradeTransaction?.ApplicableHeaderTradeAgreement?.SellerTradeParty?.PostalTradeAddress;
                // Only null is rejected, so an empty string in any of the four fields passes. Any
                // number of missing fields produces one failure.
                if (address?.LineOne is null ||
                    address?.CityName is null ||
                    address?.PostcodeCode is null ||
                    address?.CountryID is null)
                {
                    var dynamicParameters = new Dictionary<string, string>
                    {
                        {"missing-fields", context.Language switch {
                                FacturXValidationErrors.Language.FR => "Champs d'adresse requis manquants (BT-35, BT-37, BT-38, BT-40)",
                                _ => "Missing required address fields (BT-35, BT-37, BT-38, BT-40)"
                            }
                        }
                    };
                    return Task.FromResult(FacturXValidationResult.FromFailure(FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.SellerPostalAddressMandatory, context.Language), dynamicParameters));
                }

                return Task.FromResult(FacturXValidationResult.Valid());
            }
        }

    }
}

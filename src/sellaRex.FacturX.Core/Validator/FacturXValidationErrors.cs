/*
 * Holds the catalogue of validation errors and renders each one in English or French. Each Name
 * maps to a code with English and French texts, and three Names also carry an AFNOR reason code
 * with its own texts. The first GetErrorMessage overload reads both tables for one Name and
 * language. The second finds the Name behind an existing failure by matching its code and message
 * in the source language, then renders that Name in the target language; this is how failures are
 * turned into their multilingual form.
 */
using System.Collections.Generic;
using System.Linq;

#nullable enable

namespace sellaRex.FacturX.Core.Validator
{
    public static class FacturXValidationErrors
    {
        /// <summary>
        /// These values key both message tables. Members take implicit values counting from zero,
        /// so inserting or reordering one shifts the numeric value of every later member.
        /// </summary>
        public enum Name
        {
            InvalidPdf,
            NoAttachmentFound,
            NotPdfa3aFormat,
            NotPdfaCompliant,
            InvalidXmpExtension,
            InvalidXmpDocumentTypeNotFound,
            InvalidXmpDocumentType,
            InvalidXmpDocumentFileNameNotFound,
            InvalidXmpDocumentFileName,
            InvalidXmpVersionNotFoundOrNull,

            /// <summary>
            /// Keeping but deprecated, only <see cref="InvalidXmpVersionNotFoundOrNull"/> is used.
            /// </summary>
            InvalidXmpVersionNull,
            InvalidXmpConformanceLevelNotFound,
            InvalidXmpConformanceLevelUnknown,
            InvalidFormat,
            InvalidOperation,
            /// <summary>
            /// SIREN codes are shared: both seller SIREN entries use vld-0016 and both buyer
            /// entries use vld-0017. A code alone therefore does not identify a Name, and the
            /// reverse lookup below also compares messages.
            /// </summary>
            SellerSirenMandatory,
            SellerSirenMalformed,
            BuyerSirenMandatory,
            BuyerSirenMalformed,
            InvoiceNotUnique,
            FunctionalComplianceFailed,
            BuyerNotVatSubjected,
            ClientUnauthorizedForSiren,
            SellerPostalAddressMandatory,
            SellerSiretMalformed,
            BuyerSiretMalformed,
            FrenchFunctionalComplianceFailed,
            ProcessingInstructionMandatory,
            SellerAddressingLineMandatory,
            BuyerAddressingLineMandatory,
            SellerAddressingLineDoesntMatch,
            BuyerAddressingLineDoesntMatch,
            SellerMissingRegimeDeclaration
        }

        public enum Language
        {
            EN,
            FR
        }

        /// <summary>
        /// Tuple order is (code, English text, French text), and GetErrorMessage reads Item2 for
        /// English and Item3 for French. Every Name has an entry here; a Name added without one
        /// would get the "vld" unknown-error fallback. The English texts, and likewise the French
        /// texts, are distinct across entries, which keeps the code-plus-message lookup
        /// unambiguous.
        /// </summary>
        internal static readonly Dictionary<Name, (string, string, string)> ErrorMessages = new()
        {
            { Name.InvalidPdf, ("vld-0001", "The given payload is not valid as a Pdf", "Le contenu n'est pas valide en tant que Pdf") },
            { Name.NoAttachmentFound, ("vld-0002", "The given Pdf has no attachment, or it has no content", "Le Pdf n'a pas de pièce jointe, ou il n'a pas de contenu") },
            { Name.NotPdfa3aFormat, ("vld-0003", "PDF/A-3 not found", "PDF/A-3 non trouvé") },
            { Name.NotPdfaCompliant, ("vld-0004", "The FacturX is not PDF/A compliant", "Le FacturX n'est pas conforme au PDF/A") },
            { Name.InvalidXmpExtension, ("vld-0005", "Invalid XMP metadata: the extension schema is missing", "Métadonnées XMP invalides : le schéma d'extension est manquant") },
            { Name.InvalidXmpDocumentTypeNotFound, ("vld-0006", "Invalid XMP metadata: the DocumentType is missing", "Métadonnées XMP invalides : le type de document est manquant") },
            { Name.InvalidXmpDocumentType, ("vld-0007", "Invalid XMP metadata: expected DocumentType 'INVOICE' not found", "Métadonnées XMP invalides : type de document 'INVOICE' attendu non trouvé") },
            { Name.InvalidXmpDocumentFileNameNotFound, ("vld-0008", "Invalid XMP metadata: the DocumentFileName is missing", "Métadonnées XMP invalides : le nom de fichier du document est manquant") },
            { Name.InvalidXmpDocumentFileName, ("vld-0009", "Invalid XMP metadata: expected DocumentFileName 'factur-x.xml' not found", "Métadonnées XMP invalides : nom de fichier 'factur-x.xml' non trouvé") },
            { Name.InvalidXmpVersionNotFoundOrNull, ("vld-0010", "Invalid XMP metadata: the Version is missing or empty", "Métadonnées XMP invalides : la version est manquante ou vide") },
            { Name.InvalidXmpVersionNull, ("vld-0011", "Deprecated, only vld-0010 is used", "Déprécié, seulement le vld-0010 est utilisé") },
            { Name.InvalidXmpConformanceLevelNotFound, ("vld-0012", "Invalid XMP metadata: the ConformanceLevel is missing", "Métadonnées XMP invalides : le niveau de conformité est manquant") },
            { Name.InvalidXmpConformanceLevelUnknown, ("vld-0013", "Invalid XMP metadata: unknown ConformanceLevel", "Métadonnées XMP invalides : niveau de conformité inconnu") },
            { Name.InvalidFormat, ("vld-0014", "The FacturX payload is malformed", "Le contenu du FacturX est mal formé") },
            { Name.InvalidOperation, ("vld-0015", "Invalid operation", "Opération invalide") },
            { Name.SellerSirenMandatory, ("vld-0016", "The SIREN of the seller is mandatory", "Le SIREN du vendeur est obligatoire") },
            { Name.SellerSirenMalformed, ("vld-0016", "The SIREN of the seller should be well formed (9 digits)", "Le SIREN du vendeur doit être bien formé (9 chiffres)") },
            { Name.BuyerSirenMandatory, ("vld-0017", "The SIREN of the buyer is mandatory", "Le SIREN de l'acheteur est obligatoire") },
            { Name.BuyerSirenMalformed, ("vld-0017", "The SIREN of the buyer should be well formed (9 digits)", "Le SIREN de l'acheteur doit être bien formé (9 chiffres)") },
            { Name.InvoiceNotUnique, ("vld-0018", "The Invoice is a duplicate", "La facture est un doublon") },
            { Name.FunctionalComplianceFailed, ("vld-0019", "The invoice does not comply with the functional specifications", "La facture n'est pas conforme aux spécifications fonctionnelles") },
            { Name.BuyerNotVatSubjected, ("vld-0020", "The buyer is not subjected to VAT, or the given address line cannot be found or is inactive", "L'acheteur n'est pas soumis à la TVA, ou la ligne d'adressage donnée est introuvable ou inactive") },
            { Name.ClientUnauthorizedForSiren, ("vld-0021",
                "Seller URI Universal Communication extracted from the invoice doesn't match with the addressingline onboarded on the PA",
                "L'identifiant du vendeur extrait de la facture ne correspond pas à la ligne d'adressage inscrite sur la PA")
            },
            { Name.SellerPostalAddressMandatory, ("vld-0022", "The address of the seller is mandatory", "L'adresse du vendeur est obligatoire") },
            { Name.SellerSiretMalformed, ("vld-0024", "The SIRET of the seller should be well formed", "Le SIRET du vendeur doit être bien formé") },
            { Name.BuyerSiretMalformed, ("vld-0025", "The SIRET of the buyer should be well formed", "Le SIRET de l'acheteur doit être bien formé") },
            { Name.FrenchFunctionalComplianceFailed, ("vld-0026", "The invoice does not comply with the french functional specifications", "La facture n'est pas conforme aux spécifications fonctionnelles françaises") },
            { Name.ProcessingInstructionMandatory, ("vld-0027", "The processing instruction of the invoice is mandatory", "La facture doit contenir une instruction de traitement") },
            { Name.SellerAddressingLineMandatory, ("vld-0028", "The Seller addressing line is mandatory", "La facture doit contenir la ligne d'adressage du vendeur") },
            { Name.BuyerAddressingLineMandatory, ("vld-0029", "The Buyer addressing line is mandatory", "La facture doit contenir la ligne d'adressage de l'acheteur") },
            { Name.SellerAddressingLineDoesntMatch, ("vld-0030", "The Seller addressing line does not match the SIREN", "La Ligne d'adressage ne correspond pas au SIREN du vendeur") },
            { Name.BuyerAddressingLineDoesntMatch, ("vld-0031", "The Buyer addressing line does not match the SIREN", "La Ligne d'adressage ne correspond pas au SIREN de l'acheteur") },
            { Name.SellerMissingRegimeDeclaration, ("vld-0032", "The Regime of the Seller has not been set", "Le régime du vendeur n'a pas été défini") },
        };

        /// <summary>
        /// Uses the same tuple order as ErrorMessages, but only InvoiceNotUnique,
        /// FunctionalComplianceFailed and BuyerNotVatSubjected have AFNOR reasons; every other Name
        /// gets a null AFNOR code and message.
        /// </summary>
        internal static readonly Dictionary<Name, (string, string, string)> ErrorAfnorMessages = new()
        {
            { Name.InvoiceNotUnique, ("REJ_UNI", "Duplicate of the invoice", "Rejet sur contrôle unicité") },
            { Name.FunctionalComplianceFailed, ("REJ_SEMAN", "The invoice does not comply with the functional specifications (semantic validation)", "Rejet pour erreur sémantique") },
            { Name.BuyerNotVatSubjected, ("REJ_ADR", "Rejection on addressingline control", "Rejet sur Contrôle d'adressage ") },
        };

        /// <summary>
        /// Renders one Name. Example: (InvoiceNotUnique, FR) gives ("vld-0018", "La facture est un
        /// doublon", "REJ_UNI", "Rejet sur contrôle unicité"). (InvalidFormat, EN) gives
        /// ("vld-0014", "The FacturX payload is malformed", null, null) because InvalidFormat has
        /// no AFNOR entry.
        /// </summary>
        public static (string Code, string Message, string AfnorReasonCode, string AfnorReasonMessage) GetErrorMessage(Name code, Language language = Language.EN)
        {
            if (!ErrorMessages.TryGetValue(code, out var defaultMessage)) return ("vld", "Unknown error code", null, null);
            if (!ErrorAfnorMessages.TryGetValue(code, out var afnorMessage)) afnorMessage = (null, null, null);
            // Any language other than FR takes the English branch.
            return language == Language.FR
                ? (defaultMessage.Item1, defaultMessage.Item3, afnorMessage.Item1, afnorMessage.Item3)
                : (defaultMessage.Item1, defaultMessage.Item2, afnorMessage.Item1, afnorMessage.Item2);
        }

        /// <summary>
        /// Get the error message code and message of a <see cref="FacturXValidationFailure"/>, following the wanted language.
        /// </summary>
        /// <returns>a tuple containing (code|afnorCode|message|afnorMessage) for the given validation failure</returns>
        public static (string, string, string, string) GetErrorMessage(
            FacturXValidationFailure failure,
            Language fromLanguage = Language.EN,
            Language toLanguage = Language.FR)
        {
            // Finds the Name whose code and source-language text both equal the failure's. The
            // cast to Name? makes FirstOrDefault return null on no match; without it the default
            // would be InvalidPdf, value zero, and an unknown failure would be translated as an
            // invalid PDF. Example: ("vld-0016", "The SIREN of the seller should be well formed (9
            // digits)") from EN resolves to SellerSirenMalformed, not SellerSirenMandatory.
            var originalValidation =
                fromLanguage switch
                {
                    Language.EN => ErrorMessages.Where(e => e.Value.Item1 == failure.Code && e.Value.Item2 == failure.Message).Select(e => (Name?)e.Key).FirstOrDefault(),
                    Language.FR => ErrorMessages.Where(e => e.Value.Item1 == failure.Code && e.Value.Item3 == failure.Message).Select(e => (Name?)e.Key).FirstOrDefault(),
                    _ => null
                };
            // Unmatched failures, such as those carrying free text instead of a catalogue message,
            // get the same ("vld", "Unknown error code", null, null) tuple as an unknown Name.
            // Matched failures are rendered afresh, so their AFNOR fields come from the table
            // rather than from the failure.
            return originalValidation == null
                ? ("vld", "Unknown error code", null, null)
                : GetErrorMessage(originalValidation.Value, toLanguage);
        }
    }
}

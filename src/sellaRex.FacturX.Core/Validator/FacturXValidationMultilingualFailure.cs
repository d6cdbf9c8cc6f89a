using System.Collections.Generic;

#nullable enable

namespace sellaRex.FacturX.Core.Validator
{
    /// <summary>
    /// Represents a validation failure in the multilingual format
    /// </summary>
    public class FacturXValidationMultilingualFailure
    {
        public string Code { get; }
        public Dictionary<FacturXValidationErrors.Language, string> Messages { get; }

        /// <summary>
        /// The AFNOR reason code. May be null.
        /// </summary>
        public string? AfnorReasonCode { get; }

        /// <summary>
        /// The AFNOR reason messages. May be null.
        /// </summary>
        public Dictionary<FacturXValidationErrors.Language, string>? AfnorReasonMessages { get; }
        public Dictionary<string, string>? Details { get; }

        /// <summary>
        /// Keeps the given dictionaries by reference, without copying or checking them.
        /// </summary>
        public FacturXValidationMultilingualFailure(
            string code,
            Dictionary<FacturXValidationErrors.Language, string> messages,
            string? afnorReasonCode,
            Dictionary<FacturXValidationErrors.Language, string>? afnorReasonMessages,
            Dictionary<string, string>? details = null)
        {
            Code = code;
            Messages = messages;
            AfnorReasonCode = afnorReasonCode;
            AfnorReasonMessages = afnorReasonMessages;
            Details = details;
        }
    }

    public static class FacturXValidationFailureExtensions
    {
        /// <summary>
        /// Transform the given <see cref="FacturXValidationFailure"/> to its multi-language variant <see cref="FacturXValidationMultilingualFailure"/>
        /// </summary>
        /// <returns>the multi-language <see cref="FacturXValidationMultilingualFailure"/>, an empty message is returned if any is not found</returns>
        public static FacturXValidationMultilingualFailure ToMultilanguage(this FacturXValidationFailure failure, FacturXValidationErrors.Language fromLanguage)
        {
            // Both translations start from the same source language. Only EN and FR are produced,
            // so each dictionary holds exactly those two keys.
            var (_, enMessage, _, enAfnorMessage) = FacturXValidationErrors.GetErrorMessage(failure, fromLanguage, FacturXValidationErrors.Language.EN);
            var (_, frMessage, _, frAfnorMessage) = FacturXValidationErrors.GetErrorMessage(failure, fromLanguage, FacturXValidationErrors.Language.FR);

            var messages = new Dictionary<FacturXValidationErrors.Language, string> { { FacturXValidationErrors.Language.EN, enMessage }, { FacturXValidationErrors.Language.FR, frMessage } };
            // This is always non-null here, even when the source failure has no AFNOR reason code.
            var afnorReasonMessages = new Dictionary<FacturXValidationErrors.Language, string>
            {
                { FacturXValidationErrors.Language.EN, enAfnorMessage }, { FacturXValidationErrors.Language.FR, frAfnorMessage }
            };

            // Code and AfnorReasonCode are carried over unchanged. Details is the same dictionary
            // instance as on the source failure, so an edit to one shows in the other.
            return new FacturXValidationMultilingualFailure(failure.Code, messages, failure.AfnorReasonCode, afnorReasonMessages, failure.Details);
        }
    }
}

using System.Collections.Generic;

#nullable enable

namespace sellaRex.FacturX.Core.Validator
{
    /// <summary>
    /// Represents a validation failure in the single language format
    /// </summary>
    public class FacturXValidationFailure
    {
        public string Code { get; }
        public string Message { get; }

        /// <summary>
        /// The AFNOR reason code. May be null.
        /// </summary>
        public string? AfnorReasonCode { get; }

        /// <summary>
        /// The AFNOR reason message. May be null.
        /// </summary>
        public string? AfnorReasonMessage { get; }

        /// <summary>
        /// Null when the caller passes no details.
        /// </summary>
        public Dictionary<string, string>? Details { get; }

        /// <summary>
        /// Stores every argument as given, without checks. Details keeps the caller's dictionary
        /// instance, so later changes to it show here.
        /// </summary>
        public FacturXValidationFailure(
            string code,
            string message,
            string? afnorReasonCode,
            string? afnorReasonMessage,
            Dictionary<string, string>? details = null)
        {
            Code = code;
            Message = message;
            AfnorReasonCode = afnorReasonCode;
            AfnorReasonMessage = afnorReasonMessage;
            Details = details;
        }
    }
}

using System.Collections.Generic;

namespace sellaRex.FacturX.Core.Validator;

/// <summary>
/// A validation failure that is reported as a warning rather than as an error.
/// </summary>
public class FacturXValidationWarning : FacturXValidationFailure
{
    /// <inheritdoc />
    public FacturXValidationWarning(string code, string message, string afnorReasonCode, string afnorReasonMessage,
        Dictionary<string, string>? details = null) : base(code, message, afnorReasonCode, afnorReasonMessage, details)
    {
    }
}

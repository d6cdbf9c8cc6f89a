/*
 * Seller callback outcomes; Success is 99 and the default value 0 is InvalidUnknown, which
 * AddressinglinesValidator throws on.
 */
namespace sellaRex.FacturX.Core.Validator
{
    public enum FacturXSellerValidationResult
    {
        InvalidUnknown,
        InvalidAddressingline,
        MissingRegimeDeclaration,
        Success = 99
    }
}

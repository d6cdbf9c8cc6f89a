/*
 * Buyer callback outcomes; Success is 99, so the default value 0 is InvalidUnknown.
 */
namespace sellaRex.FacturX.Core.Validator
{
    public enum FacturXBuyerValidationResult
    {
        InvalidUnknown, InvalidAddressingline,
        Success = 99
    }
}

/*
 * The buyer is mandatory only for the B2B processing instruction; every other value returns false.
 */
namespace sellaRex.FacturX.Core.Validator;

internal static class ProcessingInstructionExtensions
{
    public static bool IsBuyerMandatory(this ProcessingInstruction processingInstruction)
    {
        return processingInstruction == ProcessingInstruction.B2B;
    }
}

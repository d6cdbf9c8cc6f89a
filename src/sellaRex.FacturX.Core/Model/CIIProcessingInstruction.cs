/*
 * Processing-instruction codes from a CII header; Unknown is 0, so an unset value counts as
 * Unknown.
 */
namespace sellaRex.FacturX.Core.CIIExtensions
{
    public enum CIIProcessingInstruction
    {
        Unknown,
        B2B,
        B2C,
        B2BINT,
        OUTOFSCOPE,
        ARCHIVEONLY
    }
}

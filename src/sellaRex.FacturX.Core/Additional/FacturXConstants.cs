/*
 * Shared string scheme identifiers and qualifier codes, so that code compares against one value;
 * each constant's name gives the meaning of its code.
 */
namespace sellaRex.FacturX.Core.Validator
{
    public static class FacturXConstants
    {
        public const string SirenSchemeId = "0002";
        public const string SiretSchemeId = "0009";
        public const string UEHorsFranceSchemeId = "0223";
        public const string RoutingCodeSchemeId = "0224";
        public const string AddressingLineSchemeId = "0225";
        public const string Particulier = "0226";
        public const string HorsUESchemeId = "0227";
        public const string RIDET = "0228";
        public const string TAHITI = "0229";
        public const string VatSchemeId = "VA";
        public const string DateSchemeId = "102";
    }
}

/*
 * Factur-X profiles and schematron rule sets, both starting at None = 0. Members with the same
 * name share numbers (CDAR is 6, ExtendedCtcFr is 7), while value 5 has a different name in each
 * enum.
 */
namespace sellaRex.FacturX.Core
{
    public enum FacturXFormat
    {
        None = 0,
        Basic,
        BasicWL,
        EN16931,
        Extended,
        F1_FULL_CII_D22B,
        CDAR,
        ExtendedCtcFr
    }

    public enum SchematronFormat
    {
        None = 0,
        Basic,
        BasicWL,
        EN16931,
        Extended,
        XP_Z12_012,
        CDAR,
        ExtendedCtcFr,
        Flux10
    }
}

/*
 * Maps each FacturXFormat to the SchematronFormat used to pick validation rules. F1_FULL_CII_D22B
 * maps to None. Any unlisted value, such as an integer cast outside the enum, throws
 * ArgumentOutOfRangeException, so adding a FacturXFormat member needs a new arm here.
 */
using System;

namespace sellaRex.FacturX.Core;

public static class SchematronFormatExtensions
{
    /// <summary>
    /// Convert a FacturXFormat value to a SchematronFormat value
    /// </summary>
    public static SchematronFormat ToSchematronFormat(this FacturXFormat format)
    {
        return format switch
        {
            FacturXFormat.None => SchematronFormat.None,
            FacturXFormat.Basic => SchematronFormat.Basic,
            FacturXFormat.BasicWL => SchematronFormat.BasicWL,
            FacturXFormat.EN16931 => SchematronFormat.EN16931,
            FacturXFormat.Extended => SchematronFormat.Extended,
            FacturXFormat.F1_FULL_CII_D22B => SchematronFormat.None,
            FacturXFormat.CDAR => SchematronFormat.CDAR,
            FacturXFormat.ExtendedCtcFr => SchematronFormat.ExtendedCtcFr,
            _ => throw new ArgumentOutOfRangeException(nameof(format), format, "Unknown FacturXFormat value")
        };
    }
}

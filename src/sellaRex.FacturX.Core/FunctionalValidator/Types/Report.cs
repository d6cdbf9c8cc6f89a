/*
 * A Schematron report element, read and written exactly as Assert.
 */
using System.Xml.Serialization;
using System;

namespace sellaRex.FacturX.Core.FunctionalValidator.Types
{
    [Serializable]
    public class Report : Assert
    {
    }
}

/*
 * Party identifiers read by the addressing-line checks: Identifier as the SIREN, Siret,
 * RoutingCode copied unchecked, and ElectronicAddress as the addressing line.
 */
namespace sellaRex.FacturX.Core.CIIExtensions
{
    public interface ICIIActor
    {
        string Identifier { get; }
        string Siret { get; }
        string RoutingCode { get; }
        string ElectronicAddress { get; }
    }
}

/*
 * Immutable holder of an addressing line and its parts, where the constructor requires only the
 * Siren. ToString returns the Addressingline text, which is null when none was supplied.
 */
namespace sellaRex.FacturX.Core.Validator;

public class FacturXAddressingline
{
    public string Siren { get; }
    public string? Siret { get; }
    public string? RoutingCode { get; }
    public string? Addressingline { get; }

    public FacturXAddressingline(string siren, string? siret = null, string? routingCode = null, string? addressingline = null)
    {
        Siren = siren;
        Siret = siret;
        RoutingCode = routingCode;
        Addressingline = addressingline;
    }

    public override string? ToString() => Addressingline;
}

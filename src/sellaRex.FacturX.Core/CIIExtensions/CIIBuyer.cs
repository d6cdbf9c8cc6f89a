namespace sellaRex.FacturX.Core.CIIExtensions
{
    using System;
    using System.Linq;

    using sellaRex.FacturX.Core.D22B;
    using sellaRex.FacturX.Core.Validator;

    /// <summary>
    /// Class CIIBuyer.
    /// Implements the <see cref="CIITradeParty" />
    /// Implements the <see cref="ICIIActor" />
    /// </summary>
    /// <seealso cref="CIITradeParty" />
    /// <seealso cref="ICIIActor" />
    public class CIIBuyer : CIITradeParty, ICIIActor
    {
        /// <summary>
        /// Gets or sets the siret.
        /// </summary>
        /// <value>The siret.</value>
        public string? Siret { get; private set; }

        /// <summary>
        /// Gets or sets the routing code.
        /// </summary>
        /// <value>The routing code.</value>
        public string? RoutingCode { get; private set; }

        /// <summary>
        /// Gets or sets the invoicing address.
        /// </summary>
        /// <value>The invoicing address.</value>
        public string? InvoicingAddress { get; private set; }

        /// <summary>
        /// Callers going through ICIIActor get the invoicing address as the electronic address, so
        /// both names read the same URI.
        /// </summary>
        string? ICIIActor.ElectronicAddress => InvoicingAddress;

        /// <summary>
        /// Initializes a new instance of the <see cref="CIIBuyer"/> class.
        /// </summary>
        /// <param name="node">The node.</param>
        internal CIIBuyer(TradePartyType node)
            : base(node)
        {
            RoutingCode = ExtractRoutingCode(node);
            Siret = ExtractSiret(node);
            Identifier = ExtractIdentifier(node);
            // The first URI communication whose scheme is the addressing-line scheme wins. The
            // result is null when the array is missing or nothing matches.
            InvoicingAddress = Array.Find(
                node.URIUniversalCommunication ?? Array.Empty<UniversalCommunicationType>(),
                s => s.URIID.schemeID == FacturXConstants.AddressingLineSchemeId)?.URIID?.Value;
        }

        /// <summary>
        /// Extracts the identifier.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>System.String.</returns>
        private static string ExtractIdentifier(TradePartyType node)
        {
            // A SIREN on the legal organization takes precedence over any global ID.
            if (node.SpecifiedLegalOrganization?.ID?.schemeID == FacturXConstants.SirenSchemeId)
            {
                return node.SpecifiedLegalOrganization.ID.Value;
            }

            // Intersect keeps the order of AllowedIdentifierSchemeIDs, so the earliest scheme in
            // that list wins, not the first one in the document.
            var identifierSchemeID = AllowedIdentifierSchemeIDs.Intersect(
                node.GlobalID?.Select(id => id.schemeID) ?? Array.Empty<string>()).FirstOrDefault();

            if (!string.IsNullOrEmpty(identifierSchemeID))
            {
                // GlobalID is non-null here because the intersection found a scheme taken from it.
                return node.GlobalID!.First(id => id.schemeID == identifierSchemeID).Value;
            }

            // The buyer falls back to an empty string, while the seller throws when no identifier
            // is found.
            return string.Empty;
        }

        /// <summary>
        /// Extracts the routing code.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>System.String.</returns>
        private static string? ExtractRoutingCode(TradePartyType node)
        {
            // The first global ID with the routing-code scheme is used; the result is null when
            // there is none.
            return Array.Find(node.GlobalID ?? Array.Empty<IDType>(), s => s.schemeID == FacturXConstants.RoutingCodeSchemeId)
                ?.Value;
        }

        /// <summary>
        /// Extracts the siret.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>System.String.</returns>
        private static string? ExtractSiret(TradePartyType node)
        {
            // The first global ID with the SIRET scheme is used; the result is null when there is
            // none.
            return Array.Find(node.GlobalID ?? Array.Empty<IDType>(), id => id.schemeID == FacturXConstants.SiretSchemeId)
                ?.Value;
        }
    }
}

namespace sellaRex.FacturX.Core.CIIExtensions
{
    using System;
    using System.Linq;

    using sellaRex.FacturX.Core.D22B;
    using sellaRex.FacturX.Core.Validator;

    /// <summary>
    /// Class CIISeller.
    /// Implements the <see cref="CIITradeParty" />
    /// Implements the <see cref="ICIIActor" />
    /// </summary>
    /// <seealso cref="CIITradeParty" />
    /// <seealso cref="ICIIActor" />
    public class CIISeller : CIITradeParty, ICIIActor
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
        /// Gets or sets the electronic address.
        /// </summary>
        /// <value>The electronic address.</value>
        public string? ElectronicAddress { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CIISeller"/> class.
        /// </summary>
        /// <param name="node">The node.</param>
        internal CIISeller(TradePartyType node)
            : base(node)
        {
            // The SIRET is looked up in GlobalID first and in ID only when GlobalID has none.
            var identifier = Array.Find(node.GlobalID ?? Array.Empty<IDType>(), id => id.schemeID == FacturXConstants.SiretSchemeId)?.Value;
            if (identifier == null)
            {
                identifier = Array.Find(node.ID ?? Array.Empty<IDType>(), id => id.schemeID == FacturXConstants.SiretSchemeId)?.Value;
            }

            // Siret must be assigned before ExtractIdentifier runs, because its last fallback
            // reads Siret.
            Siret = identifier;
            Identifier = ExtractIdentifier(node);
            RoutingCode = Array.Find(node.GlobalID ?? Array.Empty<IDType>(), s => s.schemeID == FacturXConstants.RoutingCodeSchemeId)
                ?.Value;
            ElectronicAddress = Array.Find(
                node.URIUniversalCommunication ?? Array.Empty<UniversalCommunicationType>(),
                s => s.URIID.schemeID == FacturXConstants.AddressingLineSchemeId)?.URIID?.Value;
        }

        /// <summary>
        /// This is an instance method because it reads Siret. The order is: SIREN on the legal
        /// organization, then allowed schemes in ID, then allowed schemes in GlobalID, then the
        /// SIRET prefix. If none applies it throws, so a seller cannot be built without an
        /// identifier.
        /// </summary>
        private string ExtractIdentifier(TradePartyType node)
        {
            if (node.SpecifiedLegalOrganization?.ID?.schemeID == FacturXConstants.SirenSchemeId)
            {
                return node.SpecifiedLegalOrganization.ID.Value;
            }

            var partyIdentifiers = node.ID ?? Array.Empty<IDType>();

            // 1st try : look in ram/ID. BR-CO-26 defines which scheme id is allowed
            if (partyIdentifiers.Select(id => id.schemeID).Intersect(AllowedIdentifierSchemeIDs).Any())
            {
                // In ID, the first entry in document order with any allowed scheme wins, unlike
                // the GlobalID lookup below.
                return partyIdentifiers.First(id => AllowedIdentifierSchemeIDs.Contains(id.schemeID)).Value;
            }

            var identifierSchemeID = AllowedIdentifierSchemeIDs
                .Intersect(node.GlobalID?.Select(id => id.schemeID) ?? Array.Empty<string>())
                .FirstOrDefault();
            if (!string.IsNullOrEmpty(identifierSchemeID))
            {
                return node.GlobalID!.First(id => id.schemeID == identifierSchemeID).Value;
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(Siret))
                {
                    // Takes the first nine characters of the SIRET, e.g. a 14-character SIRET
                    // yields its 9-character prefix.
                    return Siret.Substring(0, 9);
                }
                else
                {
                    throw new ArgumentException("The seller identifier is mandatory", nameof(node));
                }
            }
        }
    }
}

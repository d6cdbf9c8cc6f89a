namespace sellaRex.FacturX.Core.CIIExtensions
{
    using System;
    using System.Linq;

    using sellaRex.FacturX.Core.D22B;
    using sellaRex.FacturX.Core.Validator;

    /// <summary>
    /// Class CIITradeParty.
    /// </summary>
    public abstract class CIITradeParty
    {
        /// <summary>
        /// The identifier scheme ids allowed for the seller and the buyer (BR-CO-26)
        /// </summary>
        private protected static readonly string[] AllowedIdentifierSchemeIDs = { FacturXConstants.UEHorsFranceSchemeId, FacturXConstants.HorsUESchemeId, FacturXConstants.RIDET, FacturXConstants.TAHITI, FacturXConstants.Particulier };

        /// <summary>
        /// Gets or sets the country code.
        /// </summary>
        /// <value>The country code.</value>
        public string CountryCode { get; private set; }

        /// <summary>
        /// Gets or sets the vat number.
        /// </summary>
        /// <value>The vat number.</value>
        public string VatNumber { get; private set; }

        /// <summary>
        /// Gets or sets the name of the company.
        /// </summary>
        /// <value>The name of the company.</value>
        public string CompanyName { get; set; }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Identifier { get; protected set; } = string.Empty;

        /// <summary>
        /// Gets the address1.
        /// </summary>
        /// <value>The address1.</value>
        public string? Address1 { get; private set; }

        /// <summary>
        /// Gets the address2.
        /// </summary>
        /// <value>The address2.</value>
        public string? Address2 { get; private set; }

        /// <summary>
        /// Gets the address3.
        /// </summary>
        /// <value>The address3.</value>
        public string? Address3 { get; private set; }

        /// <summary>
        /// Gets the city.
        /// </summary>
        /// <value>The city.</value>
        public string? City { get; private set; }

        /// <summary>
        /// Gets the zip code.
        /// </summary>
        /// <value>The zip code.</value>
        public string? ZipCode { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CIITradeParty" /> class.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <exception cref="ArgumentNullException">node.</exception>
        protected CIITradeParty(TradePartyType node)
        {
            // Checked before any field is read, so a null node gives ArgumentNullException rather
            // than NullReferenceException.
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }

            // The country code becomes an empty string, not null, when the address or country is
            // absent.
            CountryCode = node.PostalTradeAddress?.CountryID?.Value?.ToString() ?? string.Empty;
            // Only the first tax registration is kept; the VAT number is null when there is none.
            VatNumber = node.SpecifiedTaxRegistration?.FirstOrDefault()?.ID.Value;
            // The name is required because it is read without a null check, unlike the address
            // fields.
            CompanyName = node.Name.Value;
            // Address lines, city and postcode are optional and stay null when absent.
            Address1 = node.PostalTradeAddress?.LineOne?.Value;
            Address2 = node.PostalTradeAddress?.LineTwo?.Value;
            Address3 = node.PostalTradeAddress?.LineThree?.Value;
            City = node.PostalTradeAddress?.CityName?.Value;
            ZipCode = node.PostalTradeAddress?.PostcodeCode?.Value;
        }
    }
}

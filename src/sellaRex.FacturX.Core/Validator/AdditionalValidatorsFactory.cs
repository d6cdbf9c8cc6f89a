/*
 * Returns the injected additional validators only when the AdditionalFacturXValidator feature flag
 * is on, and an empty sequence otherwise. Callers can therefore enumerate the result without
 * checking the flag themselves.
 */
#pragma warning disable CS8603
#pragma warning disable CS8632

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FeatureManagement;

namespace sellaRex.FacturX.Core.Validator;

internal class AdditionalValidatorsFactory
{
    private readonly IFeatureManager _featureManager;
    private readonly IEnumerable<IAdditionalValidator> _additionalValidators;

    public AdditionalValidatorsFactory(IFeatureManager featureManager, IEnumerable<IAdditionalValidator> additionalValidators)
    {
        _featureManager = featureManager;
        _additionalValidators = additionalValidators;
    }

    public async Task<IEnumerable<IAdditionalValidator>> Create()
    {
        // The flag is read on each Create call rather than cached in the factory.
        if (await _featureManager.IsEnabledAsync("AdditionalFacturXValidator"))
        {
            return _additionalValidators;
        }

        return Enumerable.Empty<IAdditionalValidator>();
    }
}

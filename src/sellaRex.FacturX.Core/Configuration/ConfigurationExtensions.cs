using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using sellaRex.FacturX.Core.Validator;
using static sellaRex.FacturX.Core.Validator.AdditionalValidators;
using sellaRex.FacturX.Core.FunctionalValidator;

namespace sellaRex.FacturX.Core.Configuration;

public static class ConfigurationExtensions
{
    /// <summary>
    /// Adds validation support to your <see cref="IServiceCollection"/>.
    /// </summary>
    /// <remarks>
    /// This registers:
    /// <ul>
    /// <li>The <see cref="IFacturXValidator"/> interface mapping to the <see cref="FacturXValidator"/> implementation.</li>
    /// <li>The internal <see cref="AdditionalValidatorsFactory"/>.</li>
    /// <li>The <see cref="AddressinglinesValidator"/>.</li>
    /// <li>The <see cref="SellerPostalAddressValidator"/>.</li>
    /// </ul>
    /// It uses the <c>TryAdd</c> variants to prevent duplicate registrations if the method is called multiple times 
    /// or if the user has already registered a custom implementation.
    /// </remarks>
    /// <param name="services">The <see cref="IServiceCollection"/> to extend.</param>
    /// <returns>The <see cref="IServiceCollection"/> so that additional calls can be chained.</returns>
    public static IServiceCollection AddFacturXValidation(this IServiceCollection services)
    {
        // Register the main validator
        services.TryAddTransient<IFacturXValidator, FacturXValidator>();

        // Register the additional validators
        services.TryAddSingleton<AdditionalValidatorsFactory>();
        // TryAddEnumerable skips only an identical service and implementation pair. Repeat calls
        // add nothing, while other IAdditionalValidator registrations remain alongside these two.
        services.TryAddEnumerable(ServiceDescriptor.Singleton<IAdditionalValidator, AddressinglinesValidator>());
        services.TryAddEnumerable(ServiceDescriptor.Singleton<IAdditionalValidator, SellerPostalAddressValidator>());

        // Register the Schematron functional validator (validates against schematron rules from resources)
        services.TryAddSingleton<IFacturXFunctionalValidator, FacturXFunctionalValidator>();

        // Register the CII complete validator (XSD + set of additional content validations)
        services.TryAddTransient<IFacturXCiiCompleteValidator, FacturXCiiCompleteValidator>();

        // Register the CDAR (Accusé de Réception) complete validator (XSD + BR-FR-CDV)
        services.TryAddSingleton<IFacturXCdarValidator, FacturXCdarValidator>();

        // Register the Flux 10 e-reporting complete validator (XSD + Schematron rules S1.0–S3.x)
        services.TryAddSingleton<IFacturXFlux10Validator, FacturXFlux10Validator>();

        // These are registered by concrete type, so consumers must ask for the class itself; each
        // resolves to one shared instance.
        services.TryAddSingleton<ProcessingInstructionValidator>();
        services.TryAddSingleton<ExtractAddressinglineAndValidate>();

        return services;
    }
}

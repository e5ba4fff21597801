// Stand-in for ABP's Volo.Abp.AutoMapper (not served), handing on to the AutoMapper package.
using System.Reflection;
using AutoMapper;
using AutoMapper.Internal;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Modularity;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.AutoMapper;

public class AbpAutoMapperModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddSingleton(provider =>
        {
            var options = provider.GetRequiredService<IOptions<AbpAutoMapperOptions>>().Value;
            var configuration = new MapperConfiguration(expression => expression.AddMaps(options.Assemblies));
            foreach (var profileType in options.ValidatingAssemblies.SelectMany(a => a.GetTypes()).Where(typeof(Profile).IsAssignableFrom))
            {
                configuration.Internal().AssertConfigurationIsValid(profileType.FullName);
            }

            return configuration.CreateMapper();
        });
        context.Services.AddTransient<IObjectMapper, AutoMapperObjectMapper<AbpAutoMapperModule>>();
    }

    public override void OnPreApplicationInitialization(ApplicationInitializationContext context)
    {
        context.ServiceProvider.GetRequiredService<IMapper>();
    }
}

public class AbpAutoMapperOptions
{
    public List<Assembly> Assemblies { get; } = new();

    public List<Assembly> ValidatingAssemblies { get; } = new();

    public void AddMaps<TModule>(bool validate = false)
    {
        Assemblies.Add(typeof(TModule).Assembly);
        if (validate)
        {
            ValidatingAssemblies.Add(typeof(TModule).Assembly);
        }
    }
}

public static class AbpAutoMapperServiceCollectionExtensions
{
    public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services)
    {
        return services.AddTransient<IObjectMapper<TContext>, AutoMapperObjectMapper<TContext>>();
    }
}

public class AutoMapperObjectMapper<TContext> : IObjectMapper<TContext>
{
    private readonly IMapper _mapper;

    public AutoMapperObjectMapper(IMapper mapper)
    {
        _mapper = mapper;
    }

    public TDestination Map<TSource, TDestination>(TSource source) => _mapper.Map<TSource, TDestination>(source);

    public TDestination Map<TSource, TDestination>(TSource source, TDestination destination) => _mapper.Map(source, destination);
}

using System;
using System.Linq;
using System.Runtime.CompilerServices;
using AutoMapper;
using AutoMapper.Configuration;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Collects the maps that the *Mapper classes declare in their static constructors and builds
    /// AutoMapper's static configuration from them once, at start (Initialize), so the controllers'
    /// Mapper.Map calls find every map.
    /// </summary>
    public static class SafeMapper
    {
        private static readonly MapperConfigurationExpression Maps = new MapperConfigurationExpression();

        public static IMappingExpression<TSource, TDestination> CreateMap<TSource, TDestination>()
        {
            lock (Maps)
                return Maps.CreateMap<TSource, TDestination>();
        }

        public static TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
        {
            return Mapper.Map(source, destination);
        }

        /// <summary>Runs the mappers' static constructors, then initializes AutoMapper with their maps.</summary>
        public static void Initialize()
        {
            var mappers = typeof(SafeMapper).Assembly.GetTypes()
                .Where(t => t.TypeInitializer != null && t.Name.EndsWith("Mapper") && !t.IsGenericTypeDefinition);
            foreach (var mapper in mappers)
                RuntimeHelpers.RunClassConstructor(mapper.TypeHandle);
            lock (Maps)
                Mapper.Initialize(Maps);
        }
    }
}

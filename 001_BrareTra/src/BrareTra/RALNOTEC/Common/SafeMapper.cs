using System;
using AutoMapper;
using AutoMapper.Configuration;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// The maps the *Mapper classes declare in their static constructors, and the mapping with
    /// them. The configuration is built again when a map was added since the last mapping; a pair
    /// of types with no declared map is mapped member by member by name. It keeps its own mapper,
    /// so AutoMapper's static Mapper stays free for the programs that configure it themselves.
    /// </summary>
    public static class SafeMapper
    {
        private static readonly MapperConfigurationExpression Maps = new MapperConfigurationExpression { CreateMissingTypeMaps = true, ValidateInlineMaps = false };
        private static IMapper _mapper;

        public static IMappingExpression<TSource, TDestination> CreateMap<TSource, TDestination>()
        {
            lock (Maps)
            {
                _mapper = null;
                return Maps.CreateMap<TSource, TDestination>();
            }
        }

        public static TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
        {
            return Current.Map(source, destination);
        }

        public static TDestination Map<TSource, TDestination>(TSource source)
        {
            return Current.Map<TSource, TDestination>(source);
        }

        private static IMapper Current
        {
            get
            {
                lock (Maps)
                {
                    if (_mapper == null)
                        _mapper = new MapperConfiguration(Maps).CreateMapper();
                    return _mapper;
                }
            }
        }
    }

    /// <summary>
    /// The member option the mappers declare with ResolveUsing (older AutoMapper's name of MapFrom's
    /// function form): the member takes the value the function returns for the source.
    /// </summary>
    public static class MemberConfigurationExtensions
    {
        public static void ResolveUsing<TSource, TDestination, TMember, TResult>(this IMemberConfigurationExpression<TSource, TDestination, TMember> option, Func<TSource, TResult> resolver)
        {
            option.MapFrom((source, destination) => resolver(source));
        }
    }
}

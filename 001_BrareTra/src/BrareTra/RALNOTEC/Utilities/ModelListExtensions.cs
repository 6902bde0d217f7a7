using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Utilities
{
    /// <summary>Maps lists of stored objects (the groups screen's member lists).</summary>
    public static class ModelListExtensions
    {
        /// <summary>Maps each item to a new T; throws where an item can't be mapped to T.</summary>
        public static List<IBrareTraModelBase> AutoMap<T>(this List<IBrareTraModelBase> items) where T : IBrareTraModelBase
        {
            return items.Select(i => (IBrareTraModelBase)SafeMapper.Map<T, T>((T)i)).ToList();
        }
    }
}

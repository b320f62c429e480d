/*
 * Lazily maps each flat item to its complex form by calling that item's own ToComplex method.
 */
using System.Collections.Generic;
using System.Linq;

namespace Kros.Generators.Flattening
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<TComplex> ToComplex<TFlat, TComplex>(this IEnumerable<TFlat> flats)
            where TFlat : IFlat<TComplex>
        {
            return flats.Select(f => f.ToComplex());
        }
    }
}

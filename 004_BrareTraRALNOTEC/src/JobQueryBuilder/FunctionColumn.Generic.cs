/*
 * Adds a Define step that takes parameters of type T and returns a function column.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    internal abstract class FunctionColumn<T> : FunctionColumn
    {
        public abstract FunctionColumn<T> Define(T parameters);      
    }
}

/*
 * Column standing for a SQL function call, whose text and alias subclasses set through the
 * protected fields.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    internal abstract class FunctionColumn : Column, IFunction
    {
        protected string _functionCall;
        protected string _alias;

        public override string ResultKey => _alias;

        public string FunctionCall
        {
            get
            {
                return _functionCall;
            }
        }

        /// <summary>
        /// True for every function column, even when _functionCall is null.
        /// </summary>
        public bool FunctionSet => true;
    }
}

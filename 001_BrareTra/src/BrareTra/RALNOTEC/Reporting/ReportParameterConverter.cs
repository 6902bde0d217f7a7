/*
 * Converts a base report parameter to a derived type by switching on its ParameterType.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.ObjectMapping;
namespace BrareTra.RALNOTEC.Reporting
{
    public abstract class ReportParameterConverter
    {
        public static object ToDerived(ReportParameter source)
        {
            switch (source.ParameterType)
            {

            }
            return null;
        }
        /// <summary>
        /// Casts the non-generic result to T; a null result stays null instead of throwing.
        /// </summary>
        public static T ToDerived<T>(ReportParameter source) where T : ReportParameter
        {
            return (T)(ToDerived(source));
        }
    }
}

// Stand-in for Telerik.Reporting's expression functions: the attribute that names a user function to report
// expressions (EmbeddedFunctions); the stand-in renderer evaluates no expressions.
using System;

namespace Telerik.Reporting.Expressions
{
    [AttributeUsage(AttributeTargets.Method)]
    public class FunctionAttribute : Attribute
    {
        public string Category { get; set; }
        public string Namespace { get; set; }
        public string Description { get; set; }
    }
}

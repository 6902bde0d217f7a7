using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    public partial class ReportParameter
    {
        /// <summary>
        /// Copies this parameter's settable values onto target, the properties of the type they share (a clone, or a
        /// parameter merged from this one).
        /// </summary>
        internal void AssignProperties(ReportParameter target)
        {
            foreach (var property in GetType().GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0
                                                                          && p.DeclaringType.IsInstanceOfType(target)))
                property.SetValue(target, property.GetValue(this));
        }
    }
}

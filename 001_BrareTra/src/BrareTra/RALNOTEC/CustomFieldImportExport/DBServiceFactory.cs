// The service factory that the custom field file importer's constructor calls and no part declares,
// written from that call: the data layer's service class of an interface, made new.
using System;

namespace BrareTra.DB2.Service
{
    /// <summary>
    /// The database a service is made for; this program keeps one database, so every mode gets the same service.
    /// </summary>
    public enum ServiceFactoryMode
    {
        Submission
    }

    public static class DBServiceFactory
    {
        /// <summary>
        /// A new instance of the class that implements the service interface beside it, under the
        /// interface's name without its leading I (ICustomFieldService: CustomFieldService).
        /// </summary>
        public static T GetService<T>(ServiceFactoryMode mode) where T : class
        {
            Type service = typeof(T).Assembly.GetType(typeof(T).Namespace + "." + typeof(T).Name.Substring(1), true);
            return (T)Activator.CreateInstance(service);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace BrareTra.RALNOTEC.RicohRegistration.Models
{
    /// <summary>
    ///     Represents an application registered on an OpenAPI device. 
    /// </summary>
    internal class ApplicationInformation
    {
        #region Static Methods

        /// <summary>
        ///     Parses the application information result. 
        /// </summary>
        /// <param name="data">
        ///     The raw result for application information. 
        /// </param>
        /// <returns>
        ///     An <see cref="ApplicationInformation"/>. 
        /// </returns>
        public static ApplicationInformation ParseSingle(string data)
        {
            // The root element of the data is itself treated as the application element.
            return Parse(XElement.Parse(data));
        }

        /// <summary>
        ///     Parses the list of application informations. 
        /// </summary>
        /// <param name="data">
        ///     The raw response for the application information list. 
        /// </param>
        /// <returns>
        ///     A collection of <see cref="ApplicationInformation"/>.
        /// </returns>
        public static List<ApplicationInformation> ParseList(string data)
        {
            // Only direct "application" children of the root are read; a root with none gives an
            // empty list, not null.
            return XElement.Parse(data)
                .Elements("application")
                .Select(applicationElement => Parse(applicationElement))
                .ToList();
        }

        /// <summary>
        ///     Parses a single application element. 
        /// </summary>
        /// <param name="applicationElement">
        ///     The element describing the application. 
        /// </param>
        /// <returns>
        ///     An <see cref="ApplicationInformation"/>. 
        /// </returns>
        private static ApplicationInformation Parse(XElement applicationElement)
        {
            // Every child element must be present or the lookup returns null and Value throws;
            // "type" must also be a valid integer. AutoRun and AutoUpdate are true only for the
            // exact text "1", so "true" or " 1" read as false.
            return new ApplicationInformation
            {
                State = applicationElement.Element("state").Value,
                Name = applicationElement.Element("name").Value,
                Type = Int32.Parse(applicationElement.Element("type").Value),
                Version = applicationElement.Element("version").Value,
                AutoRun = applicationElement.Element("autorun").Value == "1",
                AutoUpdate = applicationElement.Element("autoupdate").Value == "1"
            };
        }

        #endregion
        #region Construction

        /// <summary>
        /// Instances are only built by the parse methods.
        /// </summary>
        private ApplicationInformation()
        {

        }

        #endregion
        #region Public Properties

        /// <summary>
        ///     <para>
        ///         Gets the state of the application. 
        ///     </para>
        /// </summary>
        public string State { get; set; }

        /// <summary>
        ///     Gets the name of the application. 
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     <para>
        ///         Gets the type of the application. 
        ///     </para>
        /// </summary>
        public Int32 Type { get; set; }

        /// <summary>
        ///     <para>
        ///         Gets the version of the application. 
        ///     </para>
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        ///     Gets a value indicating whether the application automatically runs on 
        ///     startup. 
        /// </summary>
        public bool AutoRun { get; set; }

        /// <summary>
        ///     Gets a value indicating whether the applications automatically updates. 
        /// </summary>
        public bool AutoUpdate { get; set; }

        #endregion
    }
}

/*
 * Implements IEFCustomModelBuilder by reporting code-first and database creation as disabled,
 * while adding no configuration of its own to the model.
 */
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using BrareTra.Security;
using System.Security.Cryptography;
using System.Xml.Serialization;
using BrareTra.Common.DataLayer;

namespace BrareTra.RALNOTEC.DataLayer
{
    class BrareTraModelBuilder : IEFCustomModelBuilder
    {
        #region IEFCustomModelBuilder Members

        public bool DisableCodeFirst { get { return true; } }

        public bool DisableDatabaseCreation { get { return true; } }

        /// <summary>
        /// The body is empty, so the DbModelBuilder passed in is returned to the caller unchanged.
        /// </summary>
        public void ConfigureBuilder(DbModelBuilder modelBuilder)
        {
        }

        #endregion
    }
}

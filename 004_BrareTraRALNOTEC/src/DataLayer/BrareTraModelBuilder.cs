/*
 * Settings for the custom model builder hook: both flags report true, so code-first and database
 * creation are flagged off, and no mappings are added to the model builder.
 */
using System.Data.Entity.Infrastructure;
using System.Data.Entity;
using BrareTra.Common.DataLayer;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.Entity.ModelConfiguration.Configuration;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class BrareTraModelBuilder : IEFCustomModelBuilder
    {
        #region IEFCustomModelBuilder Members

        public bool DisableCodeFirst
        {
            get { return true; }
        }

        public bool DisableDatabaseCreation
        {
            get { return true; }
        }

        public void ConfigureBuilder(DbModelBuilder modelBuilder)
        {
        }

        #endregion


    }
}

using System.Data.Entity;
using BrareTra.Common.DataLayer;


namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// TO TRANSITION FROM CODE FIRST THIS MUST BE DELETED OR TRUNCATED EXCEPT FOR
    /// 'DisableCodeFirst' & 'DisableDatabaseCreation'
    /// Simply toggle those properties to false when you need code first, and true when you need DB first (EF designer)
    /// </summary>
    internal class BrareTraModelBuilder : IEFCustomModelBuilder
    {
        #region IEFCustomModelBuilder implementation

        /// <summary>
        /// Set true to essentially disable Code-First, set false to use Code-First
        /// </summary>
        public bool DisableCodeFirst { get { return true; } }

        /// <summary>
        /// True together with DisableCodeFirst means the model comes from the designer and the
        /// database is never created from code.
        /// </summary>
        public bool DisableDatabaseCreation { get { return true; } }

        /// <summary>
        /// Left empty because Code-First is disabled, so there is no fluent mapping to configure.
        /// </summary>
        public void ConfigureBuilder(System.Data.Entity.DbModelBuilder modelBuilder)
        {
        }



        #endregion


    }

}

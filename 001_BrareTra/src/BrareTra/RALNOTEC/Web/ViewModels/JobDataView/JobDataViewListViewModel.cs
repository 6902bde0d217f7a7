using System.Web;
using BrareTra.RALNOTEC.Dependency;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Security;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobDataView
{
    /// <summary>
    /// One row of the saved report list: only the id and display name are carried.
    /// </summary>
    public class JobDataViewListViewModel
    {
        private int _Id;
        private string _Name;

        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }

        /// <summary>
        /// May be null, since nothing in this class sets or checks it.
        /// </summary>
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        public JobDataViewListViewModel()
        {
        }
    }
}

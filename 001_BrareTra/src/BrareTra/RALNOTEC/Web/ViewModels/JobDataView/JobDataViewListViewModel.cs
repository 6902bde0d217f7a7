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

        /// <summary>The printer of the job the row lists (its display name), and where it stands.</summary>
        public string Printer { get; set; }

        public string Site { get; set; }

        public string Computer { get; set; }

        /// <summary>The date and the time the job printed.</summary>
        public string DateCreated { get; set; }

        public string TimeCreated { get; set; }

        /// <summary>The id of the data view the row is listed in (its edit link).</summary>
        public string OptionsString { get; set; }

        public JobDataViewListViewModel()
        {
        }
    }
}

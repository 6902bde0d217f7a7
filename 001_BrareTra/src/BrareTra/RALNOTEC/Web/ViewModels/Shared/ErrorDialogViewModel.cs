/*
 * Carries the title and message text for an error dialog. Both are plain strings with no
 * validation, so either may be null when unset.
 */
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public class ErrorDialogViewModel
    {
        #region Private Variables

        private string title;
        private string message;

        #endregion //Private Variables

        #region Public Properties

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        #endregion //Public Properties
    }
}

namespace BrareTra.RALNOTEC.Web.ViewModels.CommonModels
{
    /// <summary>
    /// What a dialog window does once its form is saved: go to the given address.
    /// </summary>
    public class WindowResponseViewModel
    {
        public string RedirectTo { get; set; }
    }

    /// <summary>
    /// A screen's page: the list view it shows and the controller that fills it.
    /// </summary>
    public class ParentViewModel
    {
        public ParentViewModel(string listView, string controllerName)
        {
            ListView = listView;
            ControllerName = controllerName;
        }

        public string ListView { get; private set; }

        public string ControllerName { get; private set; }
    }
}

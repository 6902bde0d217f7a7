namespace BrareTra.Web.Infrastructure
{
    using System.Web.Mvc;

    /// <summary>
    /// Hands a table's view model to its view: each of its properties as view data of its name.
    /// </summary>
    public class TableBindingManager
    {
        private readonly object viewModel;

        public TableBindingManager(object viewModel)
        {
            this.viewModel = viewModel;
        }

        public void AssignTo(ViewDataDictionary viewData)
        {
            foreach (var property in viewModel.GetType().GetProperties())
            {
                viewData[property.Name] = property.GetValue(viewModel);
            }
        }
    }
}

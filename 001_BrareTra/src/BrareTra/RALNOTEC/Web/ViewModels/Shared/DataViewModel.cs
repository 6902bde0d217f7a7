namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
		/// <summary>
		/// View model on which views that need access to the currently selected data view can be based.
		/// </summary>
		public class DataViewModel
		{
				/// <summary>
				/// The unique identifier of the selected data view.
				/// </summary>
				public int DataViewId { get; set; }

				/// <summary>
				/// The name of the selected data view.
				/// </summary>
				public string DataViewName { get; set; }

				/// <summary>
				/// Returns true if the current data view is selected.
				/// </summary>
				public bool IsSelectedDataView { get; set; }

				/// <summary>
				/// Returns true if the current data view is the default data view.
				/// </summary>
				public bool IsDefaultDataView { get; set; }
		}
}

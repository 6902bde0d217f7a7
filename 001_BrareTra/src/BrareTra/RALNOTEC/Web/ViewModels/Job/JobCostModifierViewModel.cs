using System.Collections.Generic;
using System.Security.AccessControl;

namespace BrareTra.RALNOTEC.Web.ViewModels.Job {
	/// <summary>
	///     Represents the adhoc costs for a job. All have JobId of 0
	/// </summary>
	public class JobCostModifierViewModel {
		public int JobId { get; set; }
		public bool OverrideUnitCosts { get; set; }
		/// <summary>
		/// The three modifiers are reference properties without defaults and start out null.
		/// </summary>
		public Common.CostModifierViewModel BaseModifier { get; set; }
		public Common.CostModifierViewModel UserModifier { get; set; }
		public Common.CostModifierViewModel ProcessModifier { get; set; }
		/// <summary>
		/// No initializer here, so this list stays null until a caller or mapper assigns it; check
		/// for null before iterating.
		/// </summary>
		public List<CustomFieldCostModifierViewModel> CustomFieldCostModifiers { get; set; }
	}
}

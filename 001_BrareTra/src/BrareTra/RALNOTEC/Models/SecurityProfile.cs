using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Security profile row with its policy set and audit stamp.
    /// </summary>
    public class SecurityProfile : IModelValidate
    {
		public int SecurityProfileId { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		public PAPolicies Policies { get; set; }

		public DateTime DateModified { get; set; }

		public string UserModified { get; set; }

		/// <summary>
		/// The names the security profile service and screen use: the key, the user who
		/// created or changed the profile (UserModified), and the read-only and directory flags,
		/// which are not stored.
		/// </summary>
		[NotMapped]
		public int Id { get { return SecurityProfileId; } set { SecurityProfileId = value; } }

		[NotMapped]
		public string CreatedBy { get { return UserModified; } set { UserModified = value; } }

		[NotMapped]
		public string ModifiedBy { get { return UserModified; } set { UserModified = value; } }

		[NotMapped]
		public bool IsReadOnly { get; set; }

		[NotMapped]
		public bool IsActiveDirectory { get; set; }

		/// <summary>
		/// The names the user importers set a profile by: its name, and the sign-in and report
		/// viewing policies, each as a flag of its own.
		/// </summary>
		[NotMapped]
		public string Profilename { get { return Name; } set { Name = value; } }

		[NotMapped]
		public bool CanLoginToPA { get { return HasPolicy(PAPolicies.CanLoginToSite); } set { SetPolicy(PAPolicies.CanLoginToSite, value); } }

		[NotMapped]
		public bool ReportViewer { get { return HasPolicy(PAPolicies.CanViewReports); } set { SetPolicy(PAPolicies.CanViewReports, value); } }

		private bool HasPolicy(PAPolicies policy) { return (Policies & policy) == policy; }

		private void SetPolicy(PAPolicies policy, bool on) { Policies = on ? Policies | policy : Policies & ~policy; }

		/// <summary>
		/// Always returns a fresh ValidateResult without inspecting any field.
		/// </summary>
		public ValidateResult Validate()
		{
			ValidateResult result = new ValidateResult();

			return result;
		}
	}
}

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
		/// Always returns a fresh ValidateResult without inspecting any field.
		/// </summary>
		public ValidateResult Validate()
		{
			ValidateResult result = new ValidateResult();

			return result;
		}
	}
}

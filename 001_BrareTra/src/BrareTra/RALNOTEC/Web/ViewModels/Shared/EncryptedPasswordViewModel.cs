using BrareTra.RALNOTEC.Web.ViewModels;
namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
		/// <summary>
		/// View model that thats properties that are password fields that are encrypted when submitted.
		/// </summary>
		public class EncryptedPasswordViewModel
		{
				/// <summary>
				/// Dummy password value of 20 character length.
				/// </summary>
				public const string DummyPasswordValue = "_sHBWBIp4a5fCeKH4us_";

				/// <summary>
				/// The password entered by the user with encryption unless submitted with the <see cref="EncryptedPasswordViewModel.DummyPasswordValue"/>,
				/// where it will be clear text.
				/// </summary>
				public string Password { get; set; }

				public EncryptedPasswordViewModel() { }

				/// <summary>
				/// The form of a stored password (the export destination mappers' MapToModel).
				/// </summary>
				public EncryptedPasswordViewModel(string password) { Password = password; }

				/// <summary>
				/// Password under the name the export destination mappers use.
				/// </summary>
				public string Value { get => Password; set => Password = value; }
		}
}

/*
 * Translates old ids into mapped ids by calling the GetMappedItemId procedure through the unit of
 * work. Each public method fixes a mapping type string and forwards to GetMappedItemId. That
 * method asks GetMappedItemString for a lookup with reverseLookup false and connector 0. When no
 * mapping is found, the string falls back to "LOCAL", which becomes 0.
 */
namespace BrareTra.RALNOTEC.DataLayer
{
	using System.Data.SqlClient;
	using System.Data;
	using System.Linq;
	using System;
	using System.Web;
	using BrareTra.RALNOTEC.Util;

	internal class MigrateRepository : IMigrateRepository
	{
		private readonly BrareTraUnitOfWork _unitOfWork;

		public MigrateRepository(BrareTraUnitOfWork unitOfWork)
		{
			_unitOfWork = unitOfWork;
		}

		public int GetMappedCompanyId(int oldId)
		{
			return GetMappedItemId("Company", oldId);
		}

		public int GetMappedCustomFieldId(int oldId)
		{
			return GetMappedItemId("CustomField", oldId);
		}

		public int GetMappedCustomFieldValueId(int oldId)
		{
			return GetMappedItemId("CustomFieldValue", oldId);
		}

		public int GetMappedDeviceId(int oldId)
		{
			return GetMappedItemId("Device", oldId);
		}

		public int GetMappedGroupId(int oldId)
		{
			return GetMappedItemId("UserGroup", oldId);
		}

		public int GetMappedPaperSizeId(int oldId)
		{
			return GetMappedItemId("PaperSize", oldId);
		}

		public int GetMappedPrintProfileId(int oldId)
		{
			return GetMappedItemId("PrintProfile", oldId);
		}

		public int GetMappedRuleId(int oldId)
		{
			return GetMappedItemId("Rule", oldId);
		}

		public int GetMappedSecurityProfileId(int oldId)
		{
			return GetMappedItemId("SecurityProfile", oldId);
		}

		public int GetMappedUserId(int oldId)
		{
			return GetMappedItemId("User", oldId);
		}

		public int GetMappedUserProfileId(int oldId)
		{
			return GetMappedItemId("UserProfile", oldId);
		}

		/// <summary>
		/// Returns the procedure's first string result when it is non-empty. Otherwise it writes a
		/// trace only inside an HTTP request, so callers outside a request get the fallback
		/// silently, and it returns "LOCAL".
		/// </summary>
		private string GetMappedItemString(string mappingType, bool reverseLookup, string oldId, int connectorId)
		{
			var result = _unitOfWork.Query<string>("EXEC GetMappedItemId @mappingType, @reverseLookup, @oldId, @connectorId"
				, new SqlParameter("mappingType", mappingType)
				, new SqlParameter("reverseLookup", reverseLookup)
				, new SqlParameter("oldId", oldId.ToStringEmptyIfNull())
				, new SqlParameter("connectorId", connectorId))
				.FirstOrDefault();

			if (!string.IsNullOrEmpty(result))
				return result;

			if (HttpContext.Current != null)
			{
				Logger.Instance.Trace(HttpContext.Current.Request.UserHostAddress, 0, "Unable to find matching ID map value for type `" + mappingType + "`, ConnectorId " + connectorId + ", OldID: `" + oldId + "`. New value defaulted to LOCAL.");
			}
					
            return "LOCAL";
		}

        /// <summary>
        /// oldId is formatted invariantly, so 42 becomes "42". A mapped "317" returns 317, "LOCAL"
        /// returns 0, and a non-numeric result makes Convert.ToInt32 throw FormatException.
        /// </summary>
        private int GetMappedItemId(string mappingType, int oldId)
		{
			var mapped = GetMappedItemString(mappingType, false, oldId.ToStringInvariant(), 0);

		    return mapped == "LOCAL" ? 0 : Convert.ToInt32(mapped);
		}
	}
}

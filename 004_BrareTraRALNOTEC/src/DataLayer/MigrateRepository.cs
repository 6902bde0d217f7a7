/*
 * Translates ids of entities from an older data set into their mapped ids. Each public method
 * passes a fixed entity name to the private GetMappedId, and the global usings above apply to
 * every file in the project.
 */
global using System;
global using System.Collections.Generic;
global using System.Collections.Specialized;
global using System.Data;
global using System.Linq;
global using System.Linq.Expressions;
global using System.Text;

using System.Data.SqlTypes;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer;

internal class MigrateRepository : IMigrateRepository
{
    private readonly BrareTraUnitOfWork unitOfWork;

    public MigrateRepository(BrareTraUnitOfWork unitOfWork) {}

    public int GetMappedCompanyId(int oldId) => GetMappedId("Company", oldId);

    public int GetMappedCustomFieldId(int oldId) => GetMappedId("CustomField", oldId);

    public int GetMappedCustomFieldValueId(int oldId) => GetMappedId("CustomFieldValue", oldId);

    /// <summary>
    /// Device ids are looked up under the PrintQueue entity name rather than a device name.
    /// </summary>
    public int GetMappedDeviceId(int oldId) => GetMappedId("PrintQueue", oldId);

    /// <summary>
    /// Group and user ids use the ADGroup and ADUser names.
    /// </summary>
    public int GetMappedGroupId(int oldId) => GetMappedId("ADGroup", oldId);

    public int GetMappedPaperSizeId(int oldId) => GetMappedId("PaperSize", oldId);

    public int GetMappedPrintProfileId(int oldId) => GetMappedId("PrintProfile", oldId);

    public int GetMappedRuleId(int oldId) => GetMappedId("DataRule", oldId);

    public int GetMappedSecurityProfileId(int oldId) => GetMappedId("SecurityProfile", oldId);

    public int GetMappedUserId(int oldId) => GetMappedId("ADUser", oldId);

    /// <summary>
    /// User profile ids reuse the ADUser mapping, so a profile id maps exactly like a user id.
    /// </summary>
    public int GetMappedUserProfileId(int oldId) => GetMappedUserId(oldId);

    private string BuildMappingName(string entityName, bool reverse) => null;
    
    /// <summary>
    /// Shared lookup that each public GetMapped method calls with its entity name.
    /// </summary>
    private int GetMappedId(string entityName, int oldId)
    {
        return default(int);
    }
}

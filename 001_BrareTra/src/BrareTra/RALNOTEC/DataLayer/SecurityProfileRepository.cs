/*
 * Reads and writes security profiles through the base repository's query and change helpers.
 * Lookups filter on the item-default-editing flag, the default flag or the name. SetDefault walks
 * every profile so that, when the given id exists, it ends up as the only default.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.TemplateSets;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class SecurityProfileRepository : BaseRepository<SecurityProfile>, ISecurityProfileRepository
    {
        #region ISecurityProfileRepository Members

        public SecurityProfile Get(int securityProfileId)
        {
            return SingleOrDefault(g => g.Id == securityProfileId);
        }

        public SecurityProfile GetFirstAdminProfile()
        {
            // An admin profile is one that allows item default editing; when several exist the
            // first one found is returned.
            IEnumerable<SecurityProfile> profiles = Find(g => g.AllowItemDefaultEditing == true);
            return profiles != null ? profiles.FirstOrDefault() : null;
        }
        
        public SecurityProfile GetDefault()
        {
            return SingleOrDefault(g => g.IsDefault == true);
        }

        public bool AdminProfileWithUsersExists(int ignoreId)
        {
            // The query counts only profiles that allow item default editing, are not ignoreId and
            // have at least one user. For example, with admin profiles 4 (two users) and 7 (no
            // users), ignoreId 4 gives false and ignoreId 7 gives true.
            IEnumerable<SecurityProfile> profiles = Find(g => g.AllowItemDefaultEditing == true && g.Id != ignoreId && g.Users.Count > 0);
            return profiles != null  && profiles.Count() > 0;
        }

        public List<SecurityProfile> ListAll()
        {
            return FindAll().ToList();
        }

        public void Create(SecurityProfile toCreate)
        {
            Add(toCreate);
        }

        public void Update(SecurityProfile toUpdate)
        {
            Update(Context.SecurityProfiles, toUpdate, g => g.Id == toUpdate.Id);
        }

        public void Delete(SecurityProfile toDelete)
        {
            Remove(toDelete);
        }

        public void SetDefault(int securityProfileId)
        {
            // Only profiles whose flag changes are passed to Update. Example: profiles 1
            // (default), 2 and 3 with SetDefault(3) clear 1, set 3 and leave 2 alone. An id that
            // matches no profile clears every default and sets none.
            foreach(SecurityProfile method in Context.SecurityProfiles)
            {
                if (method.IsDefault && method.Id != securityProfileId)
                {
                    method.IsDefault = false;
                    Update(Context.SecurityProfiles, method, u => u.Id == method.Id);
                }
                else if (method.Id == securityProfileId)
                {
                    method.IsDefault = true;
                    Update(Context.SecurityProfiles, method, u => u.Id == method.Id);
                }
            }
        }

        public int CountNameOccurances(string name, int id)
        {
            // Only the argument is trimmed, so stored names with padding do not match. The match
            // ignores case, leaves out the row with the given id and leaves out deleted rows. For
            // example, "  admin " counts another live row named "ADMIN". A null name throws here.
            name = name.Trim();
            return Context.SecurityProfiles.Where(c => c.Name.ToUpper() == name.ToUpper() && c.Id != id && c.ItemState != StateEnum.Deleted).Count();
        }

        #endregion
    }
}

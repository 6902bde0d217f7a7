using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer.DataModel;
using BrareTra.RALNOTEC.DirectoryServices;
using BrareTra.RALNOTEC.Models;
using Group = BrareTra.RALNOTEC.Models.Group;
using PAGroupMembershipType = BrareTra.RALNOTEC.Models.PAGroupMembershipType;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class GroupService : IGroupService
    {
        #region members

        private readonly IRepositoryFactory _repositoryFactory;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly ISettingsRetrieveService _settingsService;
        private readonly IDirectoryService _adService;

        #endregion

        #region constructors
        /// <summary>
        /// initializes a new instance of the <see cref="GroupService"/> class.
        /// </summary>
        /// <param name="unitOfWorkFactory">The unit of work factory.</param>
        /// <param name="repositoryFactory">The repository factory.</param>
        /// <param name="settingsService"></param>
        /// <param name="adService"></param>
        public GroupService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory, ISettingsRetrieveService settingsService, IDirectoryService adService)
        {
            this._repositoryFactory = repositoryFactory;
            this._unitOfWorkFactory = unitOfWorkFactory;
            this._settingsService = settingsService;
            this._adService = adService;
        }

        /// <summary>
        /// initialize with default factory methods
        /// </summary>
        public GroupService()
            : this(new DefaultUnitOfWorkFactory(), new DefaultRepositoryFactory(), new SettingsRetrieveService(), DirectoryServiceFactory.Instance.Create())
        {
        }

        #endregion

        /// <summary>
        /// Create a group 
        /// </summary>
        /// <param name="toCreate"></param>
        /// <returns></returns>
        public ValidateResult Create(Group toCreate)
        {
            var results = new ValidateResult();

            using (var settingsUnit = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
            {
                //make sure the group has a unique name and location
                ValidateUnique(toCreate, results, settingsUnit);

                //if no errors then save
                if (!results.HasErrorsOrWarnings)
                {

                    var destinationParent = settingsUnit.Repository<PAGroup>()
                        .Query(x => x.GroupId == toCreate.ParentGroupId)
                        .FirstOrDefault();

                    if (destinationParent == null)
                    {
                        results.AddError(ValidationErrorType.NoDestinationFolder, toCreate.ParentGroupId);
                        return results;
                    }

                    var membershipType = toCreate.GroupTypeId;

                    //get the max sort order
                    var maxSortOrder =
                        settingsUnit.Repository<PAGroup>()
                            .Query(
                                x =>
                                    x.ParentGroupId == toCreate.ParentGroupId &&
                                    x.PAGroupMembershipTypeId == membershipType)
                            .Max(x => (int?)x.SortOrder) ?? 0;

                    //create the object
                    PAGroup paGroup = new PAGroup();
                    paGroup.GroupId = 0;
                    paGroup.Name = toCreate.Name;
                    paGroup.Description = toCreate.Description;
                    paGroup.IsSystemDefaultGroup = toCreate.IsSystemDefaultGroup;
                    paGroup.CreatedByUserId = toCreate.CreatedByUserId;
                    paGroup.CreateDate = DateTime.UtcNow;
                    paGroup.SortOrder = maxSortOrder + 1;
                    paGroup.ParentGroupId = toCreate.ParentGroupId;
                    paGroup.PAGroupMembershipTypeId = (int)membershipType;
                    paGroup.PAImportExportADSourceId = toCreate.PAImportExportADSourceId;
                    paGroup.ADGuid = toCreate.ADGuid;
                    paGroup.IsTopLevelPaperCutGroup = toCreate.IsTopLevelPaperCutGroup;

                    Mutex mutex = null;
                    try
                    {
                        mutex = Common.System.Process.CreateMutex(typeof(GroupService).FullName);

                        settingsUnit.Repository<PAGroup>().Add(paGroup);
                        settingsUnit.SaveChanges();

                        //update access control
                        var groupsService = new GroupsService();
                        groupsService.UpdateAccessControl(destinationParent.AccessControl, paGroup.AccessControl, settingsUnit);
                        settingsUnit.SaveChanges();

                        //add our new group to the results
                        results.AddCreated(BaseModelFactory.CreateFriendly<Group, PAGroup>(paGroup, _settingsService));
                    }
                    finally
                    {
                        if (mutex != null)
                        {
                            Common.System.Process.ReleaseMutex(mutex);
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Delete a group
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public ValidateResult Delete(int groupId)
        {
            var results = new ValidateResult();

            using (var settingsUnit = _unitOfWorkFactory.CreateUnitOfWork<DataModelContainer>())
            {
                using (var settingsUnitRO = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
                {
                    //make sure we are not deleting root
                    var paGroup = settingsUnitRO.Repository<PAGroup>().Query(x => x.GroupId == groupId).FirstOrDefault();

                    if (paGroup == null)
                    {
                        results.AddError(ValidationErrorType.GroupNotFound, groupId);
                        return results;
                    }

                    if (paGroup.IsSystemDefaultGroup)
                    {
                        results.AddError(ValidationErrorType.CannotDeleteSystemDefaultGroup);
                    }
                    //make sure there are no users
                    if (paGroup.PAUserGroups != null && paGroup.PAUserGroups.Count > 0)
                    {
                        results.AddError(ValidationErrorType.CannotDeleteGroupWhenItHasUsers);
                    }
                    //make sure there are no printer groups
                    if (paGroup.PAPrinterGroups != null && paGroup.PAPrinterGroups.Count > 0)
                    {
                        results.AddError(ValidationErrorType.CannotDeleteGroupWhenItHasPrinters);
                    }
                    //make sure there are no children groups
                    if (paGroup.PAGroups != null && paGroup.PAGroups.Count > 0)
                    {
                        results.AddError(ValidationErrorType.CannotDeleteGroupWhenItHasChildren);
                    }
                }

                //if no errors then delete
                if (!results.HasErrorsOrWarnings)
                {
                    var paGroup = settingsUnit.Repository<PAGroup>().Query(x => x.GroupId == groupId).FirstOrDefault();
                    settingsUnit.Repository<PAGroup>().Remove(paGroup);
                    settingsUnit.SaveChanges();
                }
            }

            return results;
        }

        /// <summary>
        /// Update a group.
        /// This may move sort orders around or move the group into another container
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        public ValidateResult Update(Group toUpdate)
        {
            var results = new ValidateResult();

            using (var settingsUnit = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
            {
                //make sure the group has a unique name and location
                ValidateUnique(toUpdate, results, settingsUnit);

                if (toUpdate.IsSystemDefaultGroup)
                {
                    results.AddError(ValidationErrorType.CannotDeleteSystemDefaultGroup);
                }

                //if no errors then save
                if (!results.HasErrorsOrWarnings)
                {
                    var orignalGroup = settingsUnit.Repository<PAGroup>()
                        .Query(x => x.GroupId == toUpdate.GroupId)
                        .FirstOrDefault();

                    var originalResult = ModelFactory.Create(orignalGroup, _settingsService);

                    //check if directory structure matches
                    var ver = new DefaultVerificationService();
                    results = ver.DirectoryStructures(originalResult, toUpdate);
                    if (results.HasErrorsOrWarnings) return results;


                    //get our destination, will be null if we are updating but not moving
                    PAGroup destinationParent = null;
                    if (orignalGroup != null && toUpdate.ParentGroupId != orignalGroup.ParentGroupId)
                    {
                        destinationParent = settingsUnit.Repository<PAGroup>()
                            .Query(x => x.GroupId == toUpdate.ParentGroupId)
                            .FirstOrDefault();

                        if (destinationParent == null)
                        {
                            results.AddError(ValidationErrorType.NoDestinationFolder, toUpdate.ParentGroupId);
                            return results;
                        }
                    }

                    Mutex mutex = null;
                    try
                    {
                        mutex = Common.System.Process.CreateMutex(typeof(GroupService).FullName);

                        if (destinationParent != null)
                        {
                            var sourceAcl = orignalGroup.AccessControl;
                            var destinationAcl = destinationParent.AccessControl;
                            var groupsService = new GroupsService();
                            results = groupsService.Move(toUpdate.GroupId, sourceAcl, toUpdate.ParentGroupId,
                                destinationAcl, settingsUnit);
                        }
                        else
                        {
                            //update the parent acl structures
                            foreach (PAGroup item in settingsUnit.Repository<PAGroup>()
                                .Query(x => x.GroupId == toUpdate.GroupId))
                            {
                                item.Name = toUpdate.Name;
                                item.Description = toUpdate.Description;
                                foreach (PAAccessControl accessControl in item.PAAccessControls)
                                {
                                    accessControl.IsOwnerAces = (byte)(toUpdate.IsUserControlAccess ? 1 : 0);
                                    accessControl.CanPropagate = toUpdate.CanPropagateAccess;
                                }
                            }
                        }

                        results.AddUpdated(toUpdate);

                        if (!results.HasError)
                        {
                            if (destinationParent != null && orignalGroup != null)
                            {
                                results.EntitiesTypesInvalidated.Add(typeof(Group));

                                var oldGroupResult = ModelFactory.Create(orignalGroup, _settingsService);
                                results.AddCreated(oldGroupResult, Group.Key); //tree
                                results.AddDeleted(oldGroupResult, "Groups_" + toUpdate.ParentGroupId); //grid
                            }

                            settingsUnit.SaveChanges();
                        }
                    }
                    finally
                    {
                        if (mutex != null)
                        {
                            Common.System.Process.ReleaseMutex(mutex);
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Gets a group
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public Group Get(int groupId)
        {
            Group result = null;

            using (var settingsUnitRO = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
            {
                result = (from item in settingsUnitRO.Repository<PAGroup>().Query(x => x.GroupId == groupId)
                          select BaseModelFactory.CreateFriendly<Group, PAGroup>(item, _settingsService))
                    .FirstOrDefault();
            }
            return result;
        }

        /// <summary>
        /// get the root
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Group GetRoot(PAGroupMembershipType type)
        {
            Group result = null;

            using (var settingsUnitRO = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
            {
                result = (from item in settingsUnitRO.Repository<PAGroup>().Query(x => x.GroupId == x.ParentGroupId && x.PAGroupMembershipTypeId == (int)type)
                          select BaseModelFactory.CreateFriendly<Group, PAGroup>(item, _settingsService))
                    .FirstOrDefault();
            }
            return result;
        }
        /// <summary>
        /// returns if a group has children
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public bool HasChildren(int groupId)
        {
            using (var settingsUnit = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
            {
                var childrenCount =
                    settingsUnit.Repository<PAGroup>().Query(x => x.ParentGroupId == groupId).Count();
                return childrenCount > 0;
            }
        }

        /// <summary>
        /// returns if a name is unique withing a given level
        /// </summary>
        /// <param name="parentGroupId"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool NameIsUnique(int parentGroupId, string name, PAGroupMembershipType type)
        {
            using (var settingsUnitRO = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
            {
                var matches = from dbGroup in
                                  settingsUnitRO.Repository<PAGroup>().Query(x => x.ParentGroupId == parentGroupId && x.PAGroupMembershipTypeId == (int)type && x.IsDeleted == 0)
                              where dbGroup.Name.ToUpper() == name.ToUpper()
                              && dbGroup.GroupId != parentGroupId
                              select dbGroup;

                var nameIsUnique = matches == null || matches.Count() == 0;

                return nameIsUnique;
            }
        }

        /// <summary>
        /// returns if a name is unique withing a given level
        /// </summary>
        /// <param name="parentGroupId"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public bool NameIsUnique(int parentGroupId, string name, PAGroupMembershipType type, int groupId)
        {
            using (var settingsUnitRO = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
            {
                var matches = from dbGroup in
                                  settingsUnitRO.Repository<PAGroup>()
                                  .Query(x => x.ParentGroupId == parentGroupId 
                                        && x.PAGroupMembershipTypeId == (int)type 
                                        && x.IsDeleted == 0
                                  )
                              where
                                  dbGroup.Name.ToUpper() == name.ToUpper()
                                  && dbGroup.GroupId != groupId
                              select dbGroup;

                var nameIsUnique = matches == null || matches.Count() == 0;

                return nameIsUnique;
            }
        }

        /// <summary>
        /// List the groups descending from root
        /// </summary>
        /// <returns></returns>
        /// <param name="type"></param>
        public List<Group> List(PAGroupMembershipType type)
        {
            List<Group> result = null;

            using (var settingsUnitRO = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
            {
                result = (from item in settingsUnitRO.Repository<PAGroup>().Query(x => x.PAGroupMembershipTypeId == (int)type && !x.IsDeleted.Equals(1))
                          select BaseModelFactory.CreateFriendly<Group, PAGroup>(item, _settingsService))
                    .OrderByDescending(x => Group.NormalizeParentGroupId(x.ParentGroupId))
                    .ToList();
            }

            return result;
        }

        /// <summary>
        /// List groups based on a matching string and sorted list.
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="pageInfo"></param>
        /// <param name="autoContains"></param>
        /// <param name="totalCount"></param>
        /// <returns></returns>
        public List<Group> Search(GroupSearchCriteria criteria, PagingInfo pageInfo, out int totalCount,
            bool autoContains = false)
        {
            List<Group> result = null;

            using (var unitOfWork = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
            {
                //get the matching groups
                result = SqlHelper.Search<PAGroup, Group>(criteria.Search, autoContains,
                        unitOfWork.Repository<PAGroup>(), pageInfo, _settingsService)
                    .Where(x => x.IsDeleted == 0 && x.PAGroupMembershipTypeId == (int)criteria.MembershipType)
                    .OrderByDescending(x=> Group.NormalizeParentGroupId(x.ParentGroupId))
                    .ToList();

                //get the total count
                totalCount = unitOfWork.Repository<PAGroup>()
                    .Query(x => x.IsDeleted == 0 && x.PAGroupMembershipTypeId == (int)criteria.MembershipType)
                    .Count(x => x.Name.Contains(criteria.Search));
            }

            return result;
        }


        /// <summary>
        /// list the groups children for a given group
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="immediateOnly"></param>
        /// <returns></returns>
        public List<Group> ListChildrenForGroup(int groupId, bool immediateOnly = false)
        {
            List<Group> result = null;

            using (var settingsUnitRO = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
            {
                if (immediateOnly)
                {
                    result =
                        (from item in settingsUnitRO.Repository<PAGroup>().Query(x => x.ParentGroupId == groupId)
                         select item).ToList().ConvertAll(x => BaseModelFactory.CreateFriendly<Group, PAGroup>(x, _settingsService));
                }
                else
                {
                    result = settingsUnitRO.Repository<PAGroup>().Query(x => x.GroupId == x.ParentGroupId)
                        .ToList()
                        .ConvertAll(x => BaseModelFactory.CreateFriendly<Group, PAGroup>(x, _settingsService));

                    //loop through out break conditions
                    for (var i = 0; i < result.Count; i++)
                    {
                        var item = result[i];
                        if (Group.NormalizeParentGroupId(BaseModelFactory.NormalizeNestedGroup(item.ParentGroupId, item.GroupId)) == groupId)
                        {
                            if (item.GroupId != groupId)
                            {
                                if (item.GroupId != item.ParentGroupId)
                                {
                                    result.AddRange(ListChildrenForGroup(item.GroupId));
                                }
                            }
                        }
                        else
                        {
                            result.Remove(item);
                            i--;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// list the groups that a printer is a member of
        /// </summary>
        /// <param name="printerId"></param>
        /// <param name="immediateOnly"></param>
        /// <returns></returns>
        public List<Group> ListMembershipsForPrinter(int printerId, bool immediateOnly = false)
        {
            List<Group> result = null;

            using (var settingsUnitRO = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
            {
                if (immediateOnly)
                {
                    result = (from printer in
                            settingsUnitRO.Repository<PAPrinter>()
                                .Query(x => x.PrinterId == printerId && x.IsDeleted == 0)
                        from printerGroup in printer.PAPrinterGroups
                        from dbGroup in printerGroup.PAGroups
                        select BaseModelFactory.CreateFriendly<Group, PAGroup>(dbGroup, _settingsService)).ToList();
                }
                else
                {
                    List<Group> temp = new List<Group>();
                    foreach (var dbGroup in
                        (from printer in
                             settingsUnitRO.Repository<PAPrinter>().Query(x => x.PrinterId == printerId && x.IsDeleted == 0)
                         from printerGroup in printer.PAPrinterGroups
                         from dbGroup in printerGroup.PAGroups
                         select dbGroup).Distinct())
                    {
                        temp.AddRange(ListParentsForGroup(dbGroup.GroupId));
                    }
                    result = temp;
                }
            }

            return result;
        }

        /// <summary>
        /// global break condition that stops hierarchy crawling
        /// axiom is reached when the group.ParentGroupId is the same as group.GroupId
        /// causing infinite recursion
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        internal bool IsAxiomReached(int groupId)
        {
            using (var settingsUnitRO = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
            {
                return settingsUnitRO.Repository<PAGroup>().Query(x => x.GroupId == groupId && x.ParentGroupId == groupId && x.IsDeleted == 0).Any();
            }
        }

        /// <summary>
        /// return the groups the user is a member of
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="immediateOnly"></param>
        /// <returns></returns>
        public List<Group> ListMembershipsForUser(int userId, bool immediateOnly = false)
        {
            List<Group> result = null;

            using (var settingsUnitRO = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
            {
                if (immediateOnly)
                {
                    result = (from user in settingsUnitRO.Repository<PAUser>().Query(x => x.UserId == userId && x.IsDeleted == 0)
                              from userGroup in user.PAUserGroups
                              from dbGroup in userGroup.PAGroups
                              select BaseModelFactory.CreateFriendly<Group, PAGroup>(dbGroup, _settingsService))
                        .ToList();
                }
                else
                {
                    List<Group> temp = new List<Group>();
                    foreach (var dbGroup in
                        from user in settingsUnitRO.Repository<PAUser>().Query(x => x.UserId == userId && x.IsDeleted == 0)
                        from userGroup in user.PAUserGroups
                        from dbGroup in userGroup.PAGroups
                        select dbGroup)
                    {
                        temp.AddRange(ListParentsForGroup(dbGroup.GroupId));
                    }
                    result = temp;
                }
            }

            return result;
        }

        /// <summary>
        /// get the parents groups for a given group
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public List<Group> ListParentsForGroup(int groupId)
        {
            List<Group> result = null;

            using (var settingsUnitRO = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
            {
                result = settingsUnitRO.Repository<PAGroup>().Query(x => x.GroupId == groupId && x.IsDeleted == 0).ToList()
                    .ConvertAll(x => BaseModelFactory.CreateFriendly<Group, PAGroup>(x, _settingsService));

                for (var i = 0; i < result.Count; i++)
                {
                    var item = result[i];
                    if (!IsAxiomReached(item.GroupId))
                    {
                        result.AddRange(ListParentsForGroup(item.ParentGroupId));
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// validate and move the group
        /// </summary>
        /// <param name="sourceGroupId"></param>
        /// <param name="destinationGroupId"></param>
        /// <returns></returns>
        public ValidateResult Move(int sourceGroupId, int destinationGroupId)
        {
            var results = new ValidateResult();

            using (var settingsUnitRO = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
            {
                results = Common.Validator.ValidateNotNull(sourceGroupId, results, ValidationErrorType.NoSourceFolder);
                results = Common.Validator.ValidateNotNull(destinationGroupId, results, ValidationErrorType.NoDestinationFolder);

                //Dont allow a missing source group
                results = settingsUnitRO.Repository<PAGroup>().Query(x => x.GroupId == sourceGroupId).FirstOrDefault() == null
                    ? results.AddError(ValidationErrorType.NoSourceFolder)
                    : results;

                //Dont allow a missing destination group
                results = settingsUnitRO.Repository<PAGroup>().Query(x => x.GroupId == destinationGroupId).FirstOrDefault() == null
                    ? results.AddError(ValidationErrorType.NoDestinationFolder)
                    : results;

                //if no errors then do the move
                if (!results.HasErrorsOrWarnings)
                {
                    var destinationAcl = settingsUnitRO.Repository<PAGroup>().Query(x => x.GroupId == destinationGroupId).FirstOrDefault().AccessControl;

                    var sourceGroup = settingsUnitRO.Repository<PAGroup>().Query(x => x.GroupId == sourceGroupId).FirstOrDefault();
                    var sourceAcl = sourceGroup.AccessControl;

                    Mutex mutex = null;
                    try
                    {
                        mutex = Common.System.Process.CreateMutex(typeof(GroupService).FullName);

                        var groupsService = new GroupsService();
                        results = groupsService.Move(sourceGroupId, sourceAcl, destinationGroupId, destinationAcl, settingsUnitRO);
                    }
                    catch (Exception ex)
                    {
#if DEBUG
                        results.AddException(ex);
#else
                        throw;
#endif
                    }
                    finally
                    {
                        if (mutex != null)
                        {
                            Common.System.Process.ReleaseMutex(mutex);
                        }
                    }
                }
            }

            return results;
        }

        #region AD Groups

        /// <summary>
        /// Import from AD based on a list of ou
        /// </summary>
        /// <param name="topLevelOus"></param>
        /// <param name="deleteExistingDirectoryGroups"></param>
        /// <param name="domain"></param>
        public void ImportDirectoryStructureForOU(List<string> topLevelOus, bool deleteExistingDirectoryGroups,
            string domain)
        {
            //Get data from AD
            using (var context = new PrincipalContext(ContextType.Domain, domain))
            {
                using (var settingsUnit = _unitOfWorkFactory.CreateUnitOfWork<DataModelContainer>())
                {
                    for (int i = 0; i < topLevelOus.Count; i++)
                    {
                        string ou = topLevelOus[i];
                        var ouPrincipal = OrganizationalUnit.FindByIdentity(context, ou);
                        if (ouPrincipal == null)
                        {
                            continue;
                        }
                        var searchResult = new List<Principal> { ouPrincipal };
                        AddChildRecords(searchResult.ToList(), searchResult.ToList().First().Name, settingsUnit, deleteExistingDirectoryGroups, i + 1,
                            PAGroupMembershipType.Organizational, domain);
                        settingsUnit.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Helper to copyt AD entries to DB format
        /// </summary>
        /// <param name="ps"></param>
        /// <param name="ouName"></param>
        /// <param name="settingsUnit"></param>
        /// <param name="deleteExistingDirectoryGroups"></param>
        /// <param name="sortOrder"></param>
        /// <param name="type"></param>
        /// <param name="domain"></param>
        private void AddChildRecords(List<Principal> ps, string ouName, IUnitOfWork settingsUnit,
            bool deleteExistingDirectoryGroups, int sortOrder, PAGroupMembershipType type, string domain)
        {
            PAGroup paGroup = new PAGroup();
            var principalGroup = ps.FirstOrDefault(p => p.Name == ouName);
            if (principalGroup == null)
            {
                throw new Exception(string.Format("Principal group with name {0} was not found in directory", ouName));
            }
            PAGroup parent = settingsUnit.Repository<PAGroup>().Query(x => x.ADGuid == principalGroup.Guid).FirstOrDefault();
            if (parent == null)
            {
                PAGroup devRoot = settingsUnit.Repository<PAGroup>().Query(x => x.GroupId == x.ParentGroupId && x.PAGroupMembershipTypeId == (int)type).FirstOrDefault();
                parent = new PAGroup();
                parent.Name = ouName;
                parent.PAGroupMembershipType = devRoot.PAGroupMembershipType;
                parent.PAAccessControls = new List<PAAccessControl>(devRoot.PAAccessControls);
                parent.ADGuid = principalGroup.Guid;
                parent.SortOrder = sortOrder;
                parent.CreateDate = DateTime.UtcNow;
                parent.IsSystemDefaultGroup = true;
                parent.IsTopLevelPaperCutGroup = true;
                settingsUnit.Repository<PAGroup>().Add(parent);
                settingsUnit.SaveChanges();
                parent.ParentGroupId = parent.GroupId;
                settingsUnit.Repository<PAGroup>().Update(parent);

                settingsUnit.SaveChanges();
            }
            else
            {
                if (!deleteExistingDirectoryGroups)
                {
                    // Group already exists, so remove it from the list of AD entries to add
                    ps.Remove(principalGroup);
                }
            }

            using (new PrincipalContext(ContextType.Domain, domain))
            {
                for (var i = 0; i < ps.Count; i++)
                {
                    using (var principal = ps[i])
                    {
                        var principalName = principal.Name;
                        var computerPrincipal = principal as ComputerPrincipal;
                        if (computerPrincipal != null)
                        {
                            principalName = computerPrincipal.SamAccountName.Substring(0,
                                computerPrincipal.SamAccountName.IndexOf("$"));
                        }
                        paGroup = new PAGroup();
                        paGroup.GroupId = 0;
                        paGroup.Name = principalName;
                        paGroup.ADGuid = principal.Guid;
                        paGroup.CreateDate = DateTime.UtcNow;
                        paGroup.SortOrder = i + 1;
                        paGroup.ParentGroupId = parent.GroupId;
                        paGroup.PAGroupMembershipTypeId = ps[i] is ComputerPrincipal
                            ? parent.PAGroupMembershipTypeId
                            : (int)PAGroupMembershipType.Security;
                        settingsUnit.Repository<PAGroup>().Add(paGroup);
                        settingsUnit.SaveChanges();
                        paGroup.PAAccessControls =
                    new List<PAAccessControl>(parent.PAAccessControls);
                        settingsUnit.Repository<PAGroup>().Update(paGroup);
                        settingsUnit.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Import from AD based on a list of security groups
        /// </summary>
        /// <param name="topLevelGroups"></param>
        /// <param name="deleteExistingDirectoryGroups"></param>
        /// <param name="domain"></param>
        public void ImportDirectoryStructureForSecurityGroups(List<string> topLevelGroups, bool deleteExistingDirectoryGroups, string domain)
        {
            using (var context = new PrincipalContext(ContextType.Domain, domain))
            {
                using (var settingsUnit = _unitOfWorkFactory.CreateUnitOfWork<DataModelContainer>())
                {
                    for (int i = 0; i < topLevelGroups.Count; i++)
                    {
                        string ou = topLevelGroups[i];
                        var dbGroup = GroupPrincipal.FindByIdentity(context, ou);
                        if (dbGroup == null)
                        {
                            continue;
                        }
                        var searchResult = new List<Principal> { dbGroup };

                        AddChildRecords(searchResult.ToList(), searchResult.ToList().First().Name, settingsUnit, deleteExistingDirectoryGroups, i + 1, PAGroupMembershipType.Security, domain);
                        settingsUnit.SaveChanges();
                    }

                }
            }
        }

        /// <summary>
        /// Import AD based on a directory attribute
        /// </summary>
        /// <param name="attributeName"></param>
        /// <param name="deleteExistingDirectoryGroups"></param>
        /// <param name="domain"></param>
        public void ImportDirectoryStructureForDirectoryAttribute(string attributeName, bool deleteExistingDirectoryGroups,
            string domain)
        {
            using (var searcher = new DirectorySearcher(new DirectoryEntry("LDAP://" + domain)))
            {
                searcher.Filter = "(objectCategory=organizationalUnit)";
                searcher.PropertiesToLoad.Add("name");
                var searchResults = searcher.FindAll().Cast<SearchResult>().ToList();
                using (var settingsUnit = _unitOfWorkFactory.CreateUnitOfWork<DataModelContainer>())
                {
                    for (int i = 0; i < searchResults.Count; i++)
                    {
                        var dbGroup = searchResults[i];
                        Dictionary<string, string> attributeGroups =
                            dbGroup.GetDirectoryEntry().Properties.Cast<PropertyValueCollection>()
                                .ToDictionary(x => x.PropertyName, x => x.Value.ToString());
                        if (!attributeGroups.ContainsKey(attributeName))
                        {
                            // Group doesn't have this attribute assigned so skip it
                            continue;
                        }
                        using (var entry = dbGroup.GetDirectoryEntry())
                        {
                            entry.RefreshCache();
                            var entries = entry.Children;
                            var children = entries.Cast<DirectoryEntry>().ToList();
                            AddChildRecords(_adService.Convert(children), entry.Name,
                                settingsUnit, deleteExistingDirectoryGroups, i + 1,
                                PAGroupMembershipType.Security, domain);
                        }

                        settingsUnit.SaveChanges();
                    }

                }
            }
        }
        #endregion

        /// <summary>
        /// Validate uniqueness of a given group
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <param name="results"></param>
        /// <param name="settingsUnitRO"></param>
        private static void ValidateUnique(Group toUpdate, ValidateResult results, IUnitOfWork settingsUnitRO)
        {
            var group = settingsUnitRO.Repository<PAGroup>()
                .Query(x => (int)x.PAGroupMembershipTypeId == (int)toUpdate.GroupTypeId
                    && x.ParentGroupId == toUpdate.ParentGroupId
                    && x.Name == toUpdate.Name)
                .FirstOrDefault();

            if (group != null)
            {
                if (group.GroupId != toUpdate.GroupId)
                {
                    results.AddError(ValidationErrorType.DuplicateGroupName, toUpdate.ParentGroupId, toUpdate.Name);
                }
            }
        }

        /// <summary>
        /// return a list of groups from the database based on a search.
        /// decided not to move this into database proc for now.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public List<Group> FindGroupsWithName(string name)
        {
            var result = new List<Group>();

            using (var settingsUnitRO = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
            {
                result = settingsUnitRO.Repository<PAGroup>().Query(x => x.Name.Trim().ToLower().Contains(name.ToLower())).ToList()
                    .ConvertAll(x => BaseModelFactory.CreateFriendly<Group, PAGroup>(x, _settingsService));
            }

            return result;
        }
    }
}

/*
 * Converts between the stored user record and the user edit form, both ways, through AutoMapper
 * maps that a static constructor registers once for the class. MapToModel fills the form from the
 * record. MapToDomain writes the form back onto the record. It then turns the form's selected
 * printer and group items into semicolon-separated ID strings. Unless a revoke list was posted, it
 * then drops stored IDs that the current tenant context may not manage. The context ID and the
 * group and machine lookups come from the injected user profile service.
 */
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using System;
using System.Linq;

namespace BrareTra.RALNOTEC.Web.ViewModels.User
{
    /// <summary>
    /// Mapper that the web layer uses for the user edit form, built on the shared base mapper's
    /// two-way contract.
    /// </summary>
    public class UserMapper : BaseModelMapper<EditViewModel, Models.User>
    {
        private readonly IUserProfileService _userProfileService;
        private readonly ISecurityProfileService _sercurityProfileService;

        internal static UserMapper _userMapper;

        /// <summary>
        /// Both services are kept for the life of the instance; the pruning in MapToDomain reads
        /// the selected context and the machine and group lookups through the user profile service.
        /// </summary>
        public UserMapper(IUserProfileService userProfileService,ISecurityProfileService sercurityProfileService)
        {
            _userProfileService = userProfileService;
            _sercurityProfileService = sercurityProfileService;
        }

        /// <summary>
        /// Runs once before the first use of the type, so both maps exist before any instance maps.
        /// A stored DateLastPrinted of DateTime.MinValue reaches the form as null, and NetworkType
        /// is read through a cast to NetworkUser, so a record of another runtime type makes that
        /// member fail to resolve.
        /// </summary>
        static UserMapper()
        {
            //from database to view model
            SafeMapper.CreateMap<Models.User, EditViewModel>() //from User model 
                .ForMember(v => v.DateLastPrinted, option => option.ResolveUsing(user => user.DateLastPrinted == DateTime.MinValue ? null : user.DateLastPrinted))
                .ForMember(v => v.SelectedUserProfile, option => option.ResolveUsing(user => user.UserProfile))
                .ForMember(v => v.SelectedSecurityProfile, option => option.ResolveUsing(user => user.SecurityProfile))
                .ForMember(v => v.BalanceType, option => option.ResolveUsing(user => user.AllowanceType))
                .ForMember(v => v.NetworkType, option => option.ResolveUsing(user =>((NetworkUser)user).NetworkType))
                .ForMember(v => v.PINCode, option => option.ResolveUsing(user => user.PIN))
                .ForMember(v => v.CardData, option => option.ResolveUsing(user => user.CardData))
                .ForMember(v => v.AccountNo, option => option.ResolveUsing(user => user.AccountNo))
                .ForMember(v => v.DomainName, option => option.ResolveUsing(user => user.Domain));

            //from view model to database
            SafeMapper.CreateMap<EditViewModel, Models.User>()
                .ForMember(d => d.PIN, option => option.ResolveUsing(view => view.PINCode))
                .ForMember(d => d.CardData, option => option.ResolveUsing(view => view.CardData))
                .ForMember(d => d.AccountNo, option => option.ResolveUsing(view => view.AccountNo))
                .ForMember(d => d.UserProfile, option => option.ResolveUsing(view => view.SelectedUserProfile))
                .ForMember(d => d.SecurityProfile, option => option.ResolveUsing(view => view.SelectedSecurityProfile))
                .ForMember(d => d.NetworkType, option => option.ResolveUsing(view => view.NetworkType))
                .ForMember(d => d.Domain,option=> option.ResolveUsing(view=>view.DomainName));
        }

        public override void MapToModel(EditViewModel existingModel, Models.User domainModel)
        {
            // Uses the record-to-form map registered in the static constructor, with the passed
            // form as the mapping destination.
            existingModel = SafeMapper.Map(domainModel, existingModel);

        
        }

        /// <summary>
        /// Copies the form onto the record, then rebuilds and filters the printer and group ID
        /// strings. Order matters: the form's collections are taken off before the map and put back
        /// after it, and the ID strings are written before the pruning reads them.
        /// </summary>
        public override void MapToDomain(Models.User existingDomain, EditViewModel model)
        {
            // empty the collections as AutoMapper will complain because it can't map SelectListItem to Group/MachineGroup
            var userAuthurisedPrintakers = model.AvailableMachines;
            // The local variable holds the same list instance that Clear empties here.
            if (model.AvailableMachines != null)
                model.AvailableMachines.Clear();

            var userAuthurisedGroups = model.AvailableMachineGroups;
            if (model.AvailableMachineGroups != null)
                model.AvailableMachineGroups.Clear();

            // Null PIN, account number and card data are replaced with empty strings, so the
            // record receives "" rather than null for these three.
            if (model.PINCode == null)
                model.PINCode = "";

            if (model.AccountNo == null)
                model.AccountNo = "";

            if (model.CardData == null)
                model.CardData = "";

            // Form-to-record map; PINCode, AccountNo, CardData, DomainName and the selected
            // profiles land on their differently named record members.
            existingDomain = SafeMapper.Map(model, existingDomain);

            // reapply the collections
            model.AvailableMachines = userAuthurisedPrintakers;
            // The same list instances go back on the form, so the caller still finds the
            // collection properties set after the call.
            model.AvailableMachineGroups = userAuthurisedGroups;

            if (model.AddPrinters != null)
            {
                // Keeps each selected item plus any item whose value is "-ALL", whether selected
                // or not. For example, items "3" (selected), "7" (not selected) and "-ALL" (not
                // selected) give "3;-ALL".
                existingDomain.AuthorisedPrinterIDs = string.Join(";",model.AddPrinters.Where(a=>a.Selected || string.Compare(a.Value, "-ALL") == 0).Select(a => a.Value));
            }

            if (model.AddGroups != null)
            {
                // Same rule as for printers: selected items and every "-ALL" item are joined with
                // semicolons.
                existingDomain.AuthorisedGroupIDs = string.Join(";", model.AddGroups.Where(a=>a.Selected || string.Compare(a.Value,"-ALL")==0).Select(a=>a.Value));
            }

            // Pruning runs only when no group revoke list was posted.
            if(string.IsNullOrEmpty(model.AddGroupIDsToRevoke))
            {
                // remove invalid groups
                if (!string.IsNullOrEmpty(existingDomain.AuthorisedGroupIDs))
                {
                    // A context of 0 leaves the string as written above; the other two branches
                    // rebuild it.
                    if (_userProfileService.SelectedContextID == 0)
                    {
                        //superadmin: do nothing
                    }
                    else if (_userProfileService.SelectedContextID == (int)DataLayer.MultiTenancyParentRecordreservedEnum.AllParentRecords)
                    {
                        // user parent enterprise administration: manage only groups has no parent OR 
                        // the existing managed groups with value of ContextParentRecordID
                        var exitstedGroups = existingDomain.AuthorisedGroupIDs.Split(';').ToList();
                        var toBeremoved=new System.Collections.Generic.List<string>();
                        exitstedGroups.ForEach(id =>
                        {
                            int groupId;
                            // Entries that are not integers, such as "-ALL" or the empty entry
                            // between two semicolons, skip the lookup and so are always kept. IDs
                            // whose lookup returns null are kept as well.
                            if (!int.TryParse(id, out groupId))
                                return;
                            var group= _userProfileService.MachineGroupServiceRef.GetEntityById(groupId);
                            if(group!=null)
                            {
                                // In the all-parents context, only groups with no parent record or
                                // with the all-parents marker survive.
                                if(group.ParentRecordID != (int)MultiTenancyParentRecordreservedEnum.NoParentRecord &&
                                    group.ParentRecordID != (int)MultiTenancyParentRecordreservedEnum.AllParentRecords)
                                {
                                    toBeremoved.Add(id);
                                }
                            }
                        });

                        // Filtering by value removes every copy of a dropped ID, and the survivors
                        // keep their original order.
                        exitstedGroups = exitstedGroups.Where(x => !toBeremoved.Contains(x)).ToList();
                        existingDomain.AuthorisedGroupIDs = string.Join(";", exitstedGroups);
                    }
                    else
                    {
                        // user specific enterprise administration: manage its own specific groups AND  AND 
                        // the existing managed groups with value of ContextParentRecordID
                        var exitstedGroups=existingDomain.AuthorisedGroupIDs.Split(';').ToList();
                        var toBeremoved = new System.Collections.Generic.List<string>();
                        exitstedGroups.ForEach(id =>
                        {
                            int groupId;
                            if (!int.TryParse(id, out groupId))
                                return;
                            var group = _userProfileService.MachineGroupServiceRef.GetEntityById(groupId);
                            if (group != null)
                            {
                                // In a specific tenant context, a group survives only if its
                                // parent record equals the selected context. For example, with
                                // context 5 and "2;9", where group 2 has parent 5 and group 9 has
                                // parent 8, the result is "2".
                                if (group.ParentRecordID != (int)_userProfileService.SelectedContextID)
                                {
                                    toBeremoved.Add(id);
                                }
                            }
                        });

                        exitstedGroups = exitstedGroups.Where(x => !toBeremoved.Contains(x)).ToList();
                        existingDomain.AuthorisedGroupIDs = string.Join(";", exitstedGroups);
                    }
                }
            }

            // Printer pruning mirrors the group pruning above, but it is gated by the printer
            // revoke field and resolves IDs through the machine service.
            if (string.IsNullOrEmpty(model.AddPrintersIDsToRevoke))
            {
                // remove invalid printers
                if (!string.IsNullOrEmpty(existingDomain.AuthorisedPrinterIDs))
                {
                    // A context of 0 keeps the printer ID string unchanged.
                    if (_userProfileService.SelectedContextID == 0)
                    {
                        //superadmin: do nothing
                    }
                    else if (_userProfileService.SelectedContextID == (int)DataLayer.MultiTenancyParentRecordreservedEnum.AllParentRecords)
                    {
                        // user parent enterprise administration: manage only groups has no parent OR 
                        // the existing managed groups with value of ContextParentRecordID
                        var exitstedPrinters = existingDomain.AuthorisedPrinterIDs.Split(';').ToList();
                        var toBeremoved = new System.Collections.Generic.List<string>();
                        exitstedPrinters.ForEach(id =>
                        {
                            int machineId;
                            if (!int.TryParse(id, out machineId))
                                return;
                            var machine = _userProfileService.MachineServiceRef.GetEntityById(machineId);
                            if (machine != null)
                            {
                                // Keeps only machines with no parent record or with the
                                // all-parents marker; non-numeric entries and IDs with no machine
                                // found never reach this test.
                                if (machine.ParentRecordID != (int)MultiTenancyParentRecordreservedEnum.NoParentRecord &&
                                    machine.ParentRecordID != (int)MultiTenancyParentRecordreservedEnum.AllParentRecords)
                                {
                                    toBeremoved.Add(id);
                                }
                            }
                        });

                        exitstedPrinters = exitstedPrinters.Where(x => !toBeremoved.Contains(x)).ToList();
                        existingDomain.AuthorisedPrinterIDs = string.Join(";", exitstedPrinters);
                    }
                    else
                    {
                        // user specific enterprise administration: manage its own specific groups AND  AND 
                        // the existing managed groups with value of ContextParentRecordID
                        var exitstedPrinters = existingDomain.AuthorisedPrinterIDs.Split(';').ToList();
                        var toBeremoved = new System.Collections.Generic.List<string>();
                        exitstedPrinters.ForEach(id =>
                        {
                            int machineId;
                            if (!int.TryParse(id, out machineId))
                                return;
                            var machine = _userProfileService.MachineServiceRef.GetEntityById(machineId);
                            if (machine != null)
                            {
                                // A machine is dropped when its parent record differs from the
                                // selected tenant context.
                                if (machine.ParentRecordID != (int)_userProfileService.SelectedContextID)
                                {
                                    toBeremoved.Add(id);
                                }
                            }
                        });

                        exitstedPrinters = exitstedPrinters.Where(x => !toBeremoved.Contains(x)).ToList();
                        // The filtered list is written back with semicolons, so an empty result
                        // leaves an empty string on the record.
                        existingDomain.AuthorisedPrinterIDs = string.Join(";", exitstedPrinters);
                    }
                }
            }
        }
    }
}

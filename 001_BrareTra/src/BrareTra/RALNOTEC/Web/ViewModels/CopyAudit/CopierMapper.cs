/*
 * Converts between the copier edit form and the Copier domain object through AutoMapper maps that
 * the constructor registers on the static Mapper, so the constructor must run before either
 * mapping method is used. Going to the domain, the form's restriction rows collapse into a list of
 * ticked ids. Going to the form, MapRestrictionsToModel expands the stored ids into rows for paper
 * sizes, colour modes and finisher options. The current user's record level and the copier's group
 * then decide whether every row is shown or only the ticked ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.CopyAuditModels;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.UtilityLib.Extensions;
using BrareTra.RALNOTEC.Web.ViewModels;
using BrareTra.RALNOTEC.Web.ViewModels.CopyAudit;

namespace BrareTra.RALNOTEC.Web.ViewModels.CopyAudit
{
    public class CopierMapper : BaseModelMapper<EditViewModel, Copier>
    {
        private readonly IPrinterService printerService;
        private readonly IGroupService groupService;

        public CopierMapper(IPrinterService printerService, IGroupService groupService)
        {
            this.printerService = printerService;
            this.groupService = groupService;
            // Restrictions is excluded from member mapping because the form holds checkbox rows,
            // not ids; the AfterMap below rebuilds it.
            Mapper.CreateMap<EditViewModel, Copier>()
                .ForMember(opt => opt.Restrictions, opt => opt.Ignore())
                .AfterMap((m, domainModel) =>
                {
                    // Only rows whose Restricted is exactly 1 count as ticked, so rows {Id 3, 1}
                    // and {Id 5, 0} give Restrictions [3]. AvailableRestrictions must not be null
                    // here, since its Count is read.
                    var restrictions = new List<int>();
                    for (int i = 0; i < m.AvailableRestrictions.Count; i++)
                    {
                        if (m.AvailableRestrictions[i].Restricted == 1)
                        {
                            restrictions.Add(m.AvailableRestrictions[i].Id);
                        }
                    }

                    domainModel.Restrictions = restrictions;
                });

            Mapper.CreateMap<Copier, EditViewModel>()
                .ForMember(opt => opt.AvailableRestrictions, opt => opt.Ignore())
                .AfterMap((domainModel, m) =>
                {
                    // 0 means no narrowing applies: an unrestricted or missing user, or a group id
                    // whose group is not found. 1 shows every row and 2 keeps only ticked rows.
                    // Modes 0 and 1 are handled the same below.
                    int userRestrictionMode = 0;
                    var currentUser = this.groupService.GetCurrentUserWithLevel();
                    if (currentUser != null && currentUser.IsRestricted)
                    {
                        if (domainModel.GroupId.HasValue)
                        {
                            var printerGroup = this.groupService.GetById(domainModel.GroupId.Value);
                            if (printerGroup != null)
                            {
                                // The level is masked with the Manage bits before each comparison.
                                // Manage gives every row and View gives ticked rows only. Update
                                // gives every row only when the group is updateable or its GroupId
                                // is 0, and ticked rows otherwise.
                                if ((currentUser.Level&RecordLevels.Manage) == RecordLevels.Manage)
                                {
                                    userRestrictionMode = 1;
                                }
                                else if ((currentUser.Level&RecordLevels.Manage) == RecordLevels.View)
                                {
                                    userRestrictionMode = 2;
                                }
                                else if ((currentUser.Level&RecordLevels.Manage) == RecordLevels.Update &&
                                       (printerGroup.Updateable || printerGroup.GroupId == 0))
                                {
                                    userRestrictionMode = 1;
                                }
                                else if ((currentUser.Level&RecordLevels.Manage) == RecordLevels.Update)
                                {
                                    userRestrictionMode = 2;
                                }
                                else
                                {
                                    // Any other masked level leaves the AfterMap without assigning
                                    // AvailableRestrictions, which member mapping also skips.
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // For a copier with no group, Manage or Update levels see every row
                            // and any other level sees only ticked rows.
                            if ((currentUser.Level&RecordLevels.Manage) == RecordLevels.Manage ||
                                (currentUser.Level&RecordLevels.Manage) == RecordLevels.Update)
                            {
                                userRestrictionMode = 1;
                            }
                            else
                            {
                                userRestrictionMode = 2;
                            }
                        }
                    }
                    var availableRestrictions = MapRestrictionsToModel(domainModel.Restrictions);
                    if (userRestrictionMode == 2)
                    {
                        // The index advances only when a row is kept, because RemoveAt shifts the
                        // next row into the same slot. For example, flags [0,1,0] leave only the
                        // middle row.
                        int i = 0;
                        while (i < availableRestrictions.Count)
                        {
                            if (availableRestrictions[i].Restricted == 0)
                            {
                                availableRestrictions.RemoveAt(i);
                            }
                            else
                            {
                                i++;
                            }
                        }
                    }

                    m.AvailableRestrictions = availableRestrictions;
                });
        }

        /// <summary>
        /// Copies form values onto the existing domain object in place. Both arguments are
        /// required.
        /// </summary>
        public override void MapToModel(EditViewModel existingModel, Copier domainModel)
        {
            if (existingModel == null)
            {
                throw new ArgumentNullException("existingModel");
            }

            if (domainModel == null)
            {
                throw new ArgumentNullException("domainModel");
            }

            Mapper.Map(existingModel, domainModel);

            return;
        }

        /// <summary>
        /// Builds a new form model. Its AvailableRestrictions comes from the AfterMap, which
        /// queries the current user and the copier's group.
        /// </summary>
        public EditViewModel MapToDisplayModel(Copier domainModel)
        {
            if (domainModel == null)
            {
                throw new ArgumentNullException("domainModel");
            }

            return Mapper.Map<Copier, EditViewModel>(domainModel);
        }

        public List<RestrictionViewModel> MapRestrictionsToModel(List<int> domainRestrictions)
        {
            // A null list is treated as empty, so every paper size and finisher row comes out
            // unticked and the two extra loops add nothing.
            if (domainRestrictions == null)
            {
                domainRestrictions = new List<int>();
            }

            var availableRestrictions = new List<RestrictionViewModel>();
            // Rows come in this order: paper sizes, extra colour rows, finisher options, then
            // extra finisher rows. They are rebuilt from printer service data on each call.
            var paperSizes = printerService.GetAllPaperSizes();
            foreach (var papersize in paperSizes)
            {
                var r = new RestrictionViewModel
                {
                    Id = papersize.Id,
                    Description = papersize.Description,
                    Restricted = domainRestrictions != null && domainRestrictions.Contains(papersize.Id) ? 1 : 0
                };
                availableRestrictions.Add(r);
            }

            // Any stored id outside the colour mode keys, including paper size or finisher ids, is
            // looked up as a colour option. Only ids with a description add a row. Because these
            // ids come from the stored list itself, their row is always ticked.
            var invalidColorModes =
                domainRestrictions.Where((r) => !ProfileExtensions.DictsColourMode.Keys.Contains(r));
            foreach (var i in invalidColorModes)
            {
                var colorModeDescription = ColorOption.GetColorOptionDescription(i);
                if (colorModeDescription == null)
                {
                    continue;
                }
                var r = new RestrictionViewModel
                {
                    Id = i,
                    Description = colorModeDescription,
                    Restricted = domainRestrictions.Contains(i) ? 1 : 0
                };
                availableRestrictions.Add(r);
            }

            var finisheroptions = printerService.GetAllFinisherOptions();
            foreach (var finisheroption in finisheroptions)
            {
                var r = new RestrictionViewModel
                {
                    Id = finisheroption.Id,
                    Description = finisheroption.Desc,
                    Restricted = domainRestrictions.Contains(finisheroption.Id) ? 1 : 0
                };
                availableRestrictions.Add(r);
            }
            // As with colour, an id found in none of the binding, punch or staple key sets gets a
            // row only when the finisher lookup returns a description, and that row is always
            // ticked.
            var invalidFinisherOptions =
                domainRestrictions.Where((r) =>
                    !(ProfileExtensions.DictsFinisherBinding.Keys.Contains(r) ||
                    ProfileExtensions.DictsFinisherPunch.Keys.Contains(r) ||
                    ProfileExtensions.DictsFinisherStaple.Keys.Contains(r)));
            foreach (var i in invalidFinisherOptions)
            {
                var finisherDescription = FinisherOption.GetFinisherOptionDescription(i);
                if (finisherDescription == null)
                {
                    continue;
                }
                var r = new RestrictionViewModel
                {
                    Id = i,
                    Description = finisherDescription,
                    Restricted = domainRestrictions.Contains(i) ? 1 : 0
                };
                availableRestrictions.Add(r);
            }

            return availableRestrictions;
        }
    }
}

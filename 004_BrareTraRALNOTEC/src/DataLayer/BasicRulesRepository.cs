using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BrareTra.RALNOTEC.Enums;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Base for repositories whose entity owns basic rules, limits and a price profile; keeps those
	/// child records in step when the owner is updated or deleted.
	/// </summary>
	internal abstract class BasicRulesRepository<T> : BaseRepository<T> where T : BasicRulesOwner
	{
		/// <summary>
		/// Deletes the rules owner and all underlying objects.
		/// </summary>
		/// <param name="toDelete">The rules owner to delete.</param>
		protected void DeleteRulesOwner(T toDelete)
		{
			// Each child is removed on its own before the owner; any child that is null is
			// skipped.
			if (toDelete.BasicRules != null)
			{
				//first delete the rules
				this.Context.BasicRules.Remove(toDelete.BasicRules);
			}

			if (toDelete.Limits != null)
			{
				//next, mark owner's limits for delete
				foreach (var l in toDelete.Limits.ToList())
				{
					// The loop runs over a ToList copy because Remove can change the Limits
					// collection while it is being enumerated.
					this.Context.Limits.Remove(l);
				}
			}

			if (toDelete.PriceProfile != null)
			{
				// Size overrides are marked first, then the profile, so every row that refers to
				// the profile is removed in the same save.
				PriceProfile pp = toDelete.PriceProfile;

				//mark size overrides for delete
				DeleteSizeOverrides(pp);

				//mark price profile for delete
				this.Context.PriceProfiles.Remove(pp);
			}

            //finally delete the parent
			this.Context.Set<T>().Remove(toDelete);
		}

		/// <summary>
		/// Updates the rules owner with rules or limits provided.
		/// </summary>
		/// <param name="existing"></param>
		/// <param name="updateTo"></param>
		protected void UpdateRulesOwner(T existing, T updateTo)
		{
			// A null section in updateTo leaves that part of the existing owner as it is.
			if (updateTo.BasicRules != null)
			{
				//update the basic rules
				if (existing.BasicRules == null) existing.BasicRules = updateTo.BasicRules;
				else UpdateBasicRules(existing.BasicRules, updateTo.BasicRules);
			}

			// UpdateLimits, UpdateBasicRules and UpdatePriceProfile write straight into the
			// matching existing child, so that child must be loaded.
			if (updateTo.Limits != null)
			{
				//handle updates to owner's limits
				UpdateLimits(existing.Limits, updateTo.Limits);
			}

			if (updateTo.PriceProfile != null)
			{
				//handle updates to the price profile
				if (existing.PriceProfile == null) existing.PriceProfile = updateTo.PriceProfile;
				else UpdatePriceProfile(existing.PriceProfile, updateTo.PriceProfile);
			}
		}

		#region private methods

		/// <summary>
		/// Marks a provided price profile's size overrides for deletion.
		/// </summary>
		/// <param name="pp"></param>
		private void DeleteSizeOverrides(PriceProfile pp)
		{
			// The paper size of each override is removed with it, so a size belongs to a single
			// override.
			foreach (PriceProfileSizeOverride o in pp.SizeOverrides.ToList())
			{
				Context.PriceProfileSizeOverrides.Remove(o);
				Context.PaperSizes.Remove(o.Size);
			}
		}

		/// <summary>
		/// Copies the job size and notification fields one by one onto the tracked entity, so EF
		/// saves them as changes to the existing row.
		/// </summary>
		private void UpdateBasicRules(BasicRules existing, BasicRules updateTo)
		{
			existing.JobSizeRuleIsActive = updateTo.JobSizeRuleIsActive;
			existing.JobSizeRuleMaxPages = updateTo.JobSizeRuleMaxPages;
			existing.JobSizeRuleAppliesToAllUsers = updateTo.JobSizeRuleAppliesToAllUsers;
			existing.JobSizeRuleAppliesToAllPrinters = updateTo.JobSizeRuleAppliesToAllPrinters;
			existing.JobSizeRuleMessagePeriod = updateTo.JobSizeRuleMessagePeriod;

			existing.NotificationRuleIsActive = updateTo.NotificationRuleIsActive;
			existing.NotificationRuleAction = updateTo.NotificationRuleAction;
			existing.NotificationRuleOwnUsage = updateTo.NotificationRuleOwnUsage;
			existing.NotificationRuleOwnUsageAction = updateTo.NotificationRuleOwnUsageAction;
			existing.NotificationRuleOwnUsageAndColorUsage = updateTo.NotificationRuleOwnUsageAndColorUsage;
			existing.NotificationRuleOwnUsageAndColorUsageAction = updateTo.NotificationRuleOwnUsageAndColorUsageAction;

		}

		/// <summary>
		/// Overrides are matched by Size.PaperSizeId, in three passes: remove, update, add.
		/// </summary>
		private void UpdatePriceProfile(PriceProfile existing, PriceProfile updateTo)
		{
			existing.BlackAndWhitePrintPrice = updateTo.BlackAndWhitePrintPrice;
			existing.ColorPrintPrice = updateTo.ColorPrintPrice;
			existing.DuplexBlackAndWhitePrintPrice = updateTo.DuplexBlackAndWhitePrintPrice;
			existing.DuplexColorPrintPrice = updateTo.DuplexColorPrintPrice;

			//for size overrides, create a list of paper sizes we are not supposed to have overrides for anymore, and remove them
			var changedOverrides=existing.SizeOverrides.Where(o => updateTo.SizeOverrides.All(p => p.Size.PaperSizeId != o.Size.PaperSizeId)).ToList();

			// Overrides whose size is not in updateTo are dropped along with their paper size. For
			// example, existing sizes {1,2} and update {2,3} remove 1, update 2 and add 3.
			foreach(var a in changedOverrides)
			{
				//we remove the override
				Context.PriceProfileSizeOverrides.Remove(a);
				//we remove the paper size
				Context.PaperSizes.Remove(a.Size);
			}

			//for existing, non-changed size overrides, pull the current object to work with
			var nonChangedOverrides=existing.SizeOverrides.Where(o => updateTo.SizeOverrides.Any(p => p.Size.PaperSizeId == o.Size.PaperSizeId)).ToList();

			// If updateTo has two overrides with the same PaperSizeId, First takes the earlier
			// one.
			foreach(var e in nonChangedOverrides)
			{
				//get the alternate object
				var a = updateTo.SizeOverrides.First(o => o.Size.PaperSizeId == e.Size.PaperSizeId);

				//update the price info
				e.BlackAndWhitePrintPrice = a.BlackAndWhitePrintPrice;
				e.DuplexBlackAndWhitePrintPrice = a.DuplexBlackAndWhitePrintPrice;
				e.ColorPrintPrice = a.ColorPrintPrice;
				e.DuplexColorPrintPrice = a.DuplexColorPrintPrice;

				//update the paper size info
				e.Size.Description = a.Size.Description;
				e.Size.IsDuplexCapable = a.Size.IsDuplexCapable;
			}

			//now add the new overrides
			var newOverrides=updateTo.SizeOverrides.Where(o => existing.SizeOverrides.All(p => p.Size.PaperSizeId != o.Size.PaperSizeId)).ToList();

			foreach(var n in newOverrides)
			{
				// newOverrides is computed before this loop runs, so adding here does not change
				// which overrides count as new.
				existing.SizeOverrides.Add(n);
			}
		}

		/// <summary>
		/// Only three limit kinds are reconciled: overall black-and-white, overall color and
		/// color-count black-and-white. Limits of any other kind in updateTo are not copied.
		/// </summary>
		private void UpdateLimits(List<Limit> existing, List<Limit> updateTo)
		{
			// FirstOrDefault means only the first limit of each kind is considered on either side.
			var bwOverallExisting = existing.FirstOrDefault(l => l.Condition == LimitCondition.OverallCount && l.Type == LimitType.BlackAndWhite);
			var bwOverallUpdate = updateTo.FirstOrDefault(l => l.Condition == LimitCondition.OverallCount && l.Type == LimitType.BlackAndWhite);

			var colorOverallExisting = existing.FirstOrDefault(l => l.Condition == LimitCondition.OverallCount && l.Type == LimitType.Color);
			var colorOverallUpdate = updateTo.FirstOrDefault(l => l.Condition == LimitCondition.OverallCount && l.Type == LimitType.Color);

			var bwColorExisting = existing.FirstOrDefault(l => l.Condition == LimitCondition.ColorCount && l.Type == LimitType.BlackAndWhite);
			var bwColorUpdate = updateTo.FirstOrDefault(l => l.Condition == LimitCondition.ColorCount && l.Type == LimitType.BlackAndWhite);

			//update overall counts
			if (bwOverallExisting != null && bwOverallUpdate == null)
			{
				//limit no longer configured, mark it for delete
				this.Context.Limits.Remove(bwOverallExisting);
			}
			else if (bwOverallExisting != null)
			{
				//we already have a configured limit, update it
				bwOverallExisting.MaxForPeriod = bwOverallUpdate.MaxForPeriod;
				// Only the period max, the clear period and the action are copied; the existing
				// limit keeps its identity.
				bwOverallExisting.ClearPeriod = bwOverallUpdate.ClearPeriod;
				bwOverallExisting.Action = bwOverallUpdate.Action;
			}
			else
			{
				//no configured limit, add it to existing limits if needed
				if (bwOverallUpdate != null) existing.Add(bwOverallUpdate);
			}

			if (colorOverallExisting != null && colorOverallUpdate == null)
			{
				//limit no longer configured, mark it for delete
				this.Context.Limits.Remove(colorOverallExisting);
			}
			else if (colorOverallExisting != null)
			{
				//we already have a configured limit, update it
				colorOverallExisting.MaxForPeriod = colorOverallUpdate.MaxForPeriod;
				colorOverallExisting.ClearPeriod = colorOverallUpdate.ClearPeriod;
				colorOverallExisting.Action = colorOverallUpdate.Action;
			}
			else
			{
				//no configured limit, add it to existing limits if needed
				if (colorOverallUpdate != null) existing.Add(colorOverallUpdate);
			}

			//update bw-color counts
			if (bwColorExisting != null && bwColorUpdate == null)
			{
				//limit no longer configured, mark it for delete
				this.Context.Limits.Remove(bwColorExisting);
			}
			else if (bwColorExisting != null)
			{
				//we already have a configured limit, update it
				bwColorExisting.MaxForPeriod = bwColorUpdate.MaxForPeriod;
				bwColorExisting.ClearPeriod = bwColorUpdate.ClearPeriod;
				bwColorExisting.Action = bwColorUpdate.Action;
			}
			else
			{
				//no configured limit, add it to existing limits if needed
				if (bwColorUpdate != null) existing.Add(bwColorUpdate);
			}
		}
        #endregion
    }
}

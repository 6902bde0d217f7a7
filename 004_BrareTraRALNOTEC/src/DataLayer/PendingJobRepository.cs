using BrareTra.RALNOTEC.BL.Business;
using BrareTra.RALNOTEC.BL.Encryption;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
namespace BrareTra.RALNOTEC.DataLayer
{
	internal class PendingJobRepository : BaseRepository<PendingJob>, IPendingJobRepository
	{
		public void Create(PendingJob toCreate)
		{
			var context = this.GetContext();
			context.PendingJobs.Add(toCreate);
			try
			{
				context.SaveChanges();
			}
			finally
			{
				this.ReleaseContext(context);
			}
		}
		public void Delete(PendingJob toDelete)
		{
			var context = this.GetContext();
			// Page sets are removed before their parent job so both deletions go in the same save.
			context.PendingJobPageSets.RemoveRange(context.PendingJobPageSets.Where(p => p.PendingJobId == toDelete.Id));
			context.PendingJobs.Remove(context.PendingJobs.Find(toDelete.Id));
			try
			{
				context.SaveChanges();
			}
			finally
			{
				this.ReleaseContext(context);
			}
		}
		public void DeleteAll()
		{
			var context = this.GetContext();
			// These raw commands run at once, outside the save below, and page sets go first so no
			// row is left pointing at a deleted job.
			context.Database.ExecuteSqlCommand("DELETE PendingJobPageSet");
			context.Database.ExecuteSqlCommand("DELETE PendingJob");
			try
			{
				context.SaveChanges();
			}
			finally
			{
				this.ReleaseContext(context);
			}
		}
		public PendingJob Get(int id)
		{
			var context = this.GetContext();
			// The related AsJob is loaded eagerly because the context is released before the
			// caller reads the result.
			var pendingJobs = context.PendingJobs.Include("AsJob");
			try
			{
				return pendingJobs.SingleOrDefault(pj => pj.Id == id);
			}
			finally
			{
				this.ReleaseContext(context);
			}
		}
		public List<PendingJob> ListAll()
		{
			var context = this.GetContext();
			var pendingJobs = context.PendingJobs;
			try
			{
				return LayeredDBEncryption.LayerKeyHelper.DecryptPendingJob(pendingJobs.ToList());
			}
			finally
			{
				this.ReleaseContext(context);
			}
		}
		public void Delete(int[] pendingJobIds)
		{
			var context = this.GetContext();
			foreach (var id in pendingJobIds)
			{
				// Each id queues its page sets and job for removal, and one save at the end
				// applies them all together.
				context.PendingJobPageSets.RemoveRange(context.PendingJobPageSets.Where(p => p.PendingJobId == id));
				context.PendingJobs.Remove(context.PendingJobs.Find(id));
			}
			try
			{
				context.SaveChanges();
			}
			finally
			{
				this.ReleaseContext(context);
			}
		}
		public List<PendingJob> ListForUser(int userId)
		{
			var context = this.GetContext();
			var user = context.Users.Find(userId);
			var pendingJobs = context.PendingJobs.Where(pj => pj.UserId == user.Id);
			try
			{
				return LayeredDBEncryption.LayerKeyHelper.DecryptPendingJob(pendingJobs.ToList());
			}
			finally
			{
				this.ReleaseContext(context);
			}
		}
		public List<PendingJobListItem> ListForSearch(
			PendingJobSearchCriteria searchCriteria,
			PagingInfo pageInfo, out int totalCount)
		{
			var pendingJobs = GetPendingJobListItems();
			pendingJobs = ApplySearchCriteria(pendingJobs, searchCriteria);
			// The count is taken before paging so the caller gets the total match count, not the
			// size of one page.
			totalCount = pendingJobs.Count();
			return pendingJobs.OrderByDescending(pj => pj.DateCreated).
				Skip(pageInfo.Offset).Take(pageInfo.Size).ToList();
		}
		/// <summary>
		/// The returned query stays bound to the context and is never released here, because it
		/// runs later when the caller counts and pages it.
		/// </summary>
		private IQueryable<PendingJobListItem> GetPendingJobListItems()
		{
			var context = this.GetContext();
			return context.PendingJobs
				.Select(p => new PendingJobListItem
				{
					Id = p.Id,
					JobName = p.JobName,
					UserId = p.UserId,
					UserName = p.User.Username,
					Queue = p.QueueName,
					DateCreated = p.DateCreated,
					IsFromLocationAware = p.IsFromLocationAware,
					EventId = p.EventId,
					Pages = p.Pages,
					CoveragePercentage = p.CoveragePercentage,
					ColoredPages = p.ColoredPages,
					Copies = p.Copies,
					VolumeDiscount = p.VolumeDiscount,
					ValueEarned = p.ValueEarned,
					Simplex = p.IsSimplex,
					PageSetId = p.PendingJobPageSets.Select(ps => ps.Id),
					JobSize = p.JobSize
				});
		}
		private IQueryable<PendingJobListItem> ApplySearchCriteria(IQueryable<PendingJobListItem> pendingJobs, PendingJobSearchCriteria searchCriteria)
		{
			if (searchCriteria.BatchId != null)
			{
				var batchId = searchCriteria.BatchId;
				pendingJobs = pendingJobs.Where(p => p.EventId == batchId);
			}
			if (searchCriteria.UserId != null)
			{
				var userId = searchCriteria.UserId;
				pendingJobs = pendingJobs.Where(p => p.UserId == userId);
			}
			if (searchCriteria.GroupId != null)
			{
				var groupId = searchCriteria.GroupId;
				pendingJobs = pendingJobs.Where(p => p.GroupId == groupId);
			}
			// The date filter applies only when both ends are given; a single start or end date is
			// ignored.
			if (searchCriteria.StartDate != null && searchCriteria.EndDate != null)
			{
				var jobStartDate = searchCriteria.StartDate.Value;
				// The end date is pushed one day ahead so jobs created on the end day itself are
				// included; with an end of 5 March at midnight the bound becomes 6 March at
				// midnight.
				var jobEndDate = searchCriteria.EndDate.Value.AddDays(1);
				pendingJobs = pendingJobs.Where(p => p.DateCreated >= jobStartDate && p.DateCreated <= jobEndDate);
			}
			// A batch job is one with an event id; every other type matches jobs without one.
			if (searchCriteria.JobType != null)
			{
				pendingJobs = searchCriteria.JobType == JobType.BATCH ? 
					pendingJobs.Where(p => p.EventId != null) : 
					pendingJobs.Where(p => p.EventId == null);
			}
			// Empty or null search text leaves the other filters as the whole result.
			if (string.IsNullOrEmpty(searchCriteria.SearchText))
			{
				return pendingJobs;
			}
			return pendingJobs.Where(p => p.JobName.Contains(searchCriteria.SearchText) 
				|| p.UserName.Contains(searchCriteria.SearchText));
		}
		private IQueryable<int> GetGroupUserIds(PAGroupMembershipType membershipType, int groupId)
		{
			var context = GetContext();
			var groups = context.Groups;
			var userIds = groups.Where(g => g.ID == groupId && g.MembershipType == membershipType)
				.Select(g => g.UserID);
			ReleaseContext(context);
			return userIds;
		}
	}
}

/*
 * Stores, reads, deletes and searches pending jobs through Entity Framework contexts borrowed from
 * the base repository. Most public methods take a context with GetContext and return it with
 * ReleaseContext in a finally block, after saving or after materializing their results. Searching
 * builds a left-joined query of jobs and owners, narrows it by user, group and dates, counts the
 * matches, then orders and pages the rows.
 */
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
namespace BrareTra.RALNOTEC.DataLayer
{
	internal class PendingJobRepository : BaseRepository<PendingJob>, IPendingJobRepository
	{
		public PendingJobRepository(BrareTraUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Create(PendingJob toCreate)
		{
			var context = this.GetContext();
			// Add only tracks the new job; it is written when SaveChanges runs, and the context is
			// handed back even if the save throws.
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
			// A pending job's page sets are no rows of their own here.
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
			// These raw statements run at once, outside change tracking, with page-set rows
			// removed before job rows, so the later SaveChanges has none of their changes to
			// apply.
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
			var pendingJobs = context.PendingJobs;
			try
			{
				// SingleOrDefault gives null when no job has this id and throws if more than one
				// does.
				return pendingJobs.SingleOrDefault(pj => pj.PendingJobId == id);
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
				// ToList runs the query while the context is still held, returning jobs earliest
				// print date first.
				return pendingJobs.OrderBy(pj => pj.DatePrinted).ToList();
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
				// Each id queues its job for removal, and one save at the end applies them all
				// together.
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
				return pendingJobs.OrderBy(pj => pj.DatePrinted).ToList();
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
			// The count is taken after filtering but before paging, so it covers every match; 45
			// matches with Offset 20 and Size 10 give totalCount 45 and rows 21 to 30.
			totalCount = pendingJobs.Count();
			if (pageInfo == null || pageInfo.PageSize <= 0)
				return pendingJobs.OrderByDescending(pj => pj.SubmittedDate).ToList();
			return pendingJobs.OrderByDescending(pj => pj.DateCreated).
				Skip(pageInfo.Offset).Take(pageInfo.Size).ToList();
		}
		private IQueryable<PendingJobListItem> GetPendingJobListItems()
		{
			var context = this.GetContext();
			// The left join keeps jobs with no matching user, leaving UserNetworkName null, and
			// nothing runs until a caller enumerates the query.
			return from p in context.PendingJobs
				join u in context.Users on p.UserId equals u.UserId into owners
				from u in owners.DefaultIfEmpty()
				select new PendingJobListItem
				{
					PendingJobId = p.PendingJobId,
					UserId = p.UserId,
					UserNetworkName = u.NetworkName,
					DeviceName = p.DeviceDisplayName,
					SubmittedDate = p.DatePrinted,
					DateCreated = p.DatePrinted,
					DocumentName = p.DocumentName
				};
		}
		private IQueryable<PendingJobListItem> ApplySearchCriteria(IQueryable<PendingJobListItem> pendingJobs, PendingJobSearchCriteria searchCriteria)
		{
			// Each set criterion adds another Where, so all of them must hold together; a UserId
			// of zero adds no user filter.
			if (searchCriteria.UserId != 0)
			{
				var userId = searchCriteria.UserId;
				pendingJobs = pendingJobs.Where(p => p.UserId == userId);
			}
			if (searchCriteria.UserGroupId > 0)
			{
				var userIds = GetGroupUserIds(PAGroupMembershipType.User, searchCriteria.UserGroupId);
				pendingJobs = pendingJobs.Where(p => userIds.Contains(p.UserId));
			}
			// Either end of the date range applies on its own; an unset end is no bound.
			if (searchCriteria.FromUtcDate != DateTime.MinValue)
			{
				var jobStartDate = searchCriteria.FromUtcDate;
				pendingJobs = pendingJobs.Where(p => p.SubmittedDate >= jobStartDate);
			}
			if (searchCriteria.ToUtcDate != DateTime.MinValue)
			{
				var jobEndDate = searchCriteria.ToUtcDate;
				pendingJobs = pendingJobs.Where(p => p.SubmittedDate <= jobEndDate);
			}
			return pendingJobs;
		}
		private IQueryable<int> GetGroupUserIds(PAGroupMembershipType membershipType, int groupId)
		{
			var context = GetContext();
			var groups = context.GroupMembers;
			// Only memberships of the given type in the given group count, and each member's
			// ObjectId is taken as a user id.
			var userIds = groups.Where(g => g.GroupId == groupId && g.Type == membershipType)
				.Select(g => g.ObjectId);
			ReleaseContext(context);
			return userIds;
		}
	}
}

/*
 * Checks the held-job administration controller end to end against the test database. The helpers
 * create users, queues and held jobs through the kernel's services and return their ids, and the
 * tests pass those ids to SecureJobsController actions. The tests cover the listing filters (date
 * range, user and queue), the index page, release and delete, the edit view with custom fields,
 * the messages for refused requests, and queue health against an unreachable server. Several
 * helpers read ids back from the objects they just stored, so each creation call must run before
 * its id is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Secure;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.SecureJobs;
using BrareTra.RALNOTEC.Web.ViewModels.User;
using Ninject;
using Xunit;
using Queue = BrareTra.RALNOTEC.DataLayer.Queue;
using JobSearchCriteriaViewModel = BrareTra.RALNOTEC.Web.ViewModels.SecureJobs.JobSearchCriteriaViewModel;

namespace BrareTra.Tests
{
    /// <summary>
    /// The held jobs administration screen (SecureJobsController): every user's held jobs.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        /// <summary>
        /// Creates a data-layer queue and returns the QueueId read from the same instance after
        /// CreateQueue, so CreateQueue must assign the id onto the object it was given.
        /// </summary>
        private int HeldJobQueue(string name)
        {
            // The spool name and PC login get the same value, so whichever of them a view shows as
            // the queue's name, it matches the name the test passed in.
            var queue = new Queue { PrintSpoolName = name, PcLogin = name };
            _kernel.Get<BrareTra.RALNOTEC.DataLayer.IQueueService>().CreateQueue(queue);
            return queue.QueueId;
        }

        /// <summary>
        /// Stores a held job for the user on the queue and returns its SecureJobId. Expiry is
        /// counted from now, not from the submitted date, so a negative expiresInDays gives a job
        /// that has already expired.
        /// </summary>
        private int HoldJob(int userId, int queueId, string document, DateTime submitted, int expiresInDays = 1)
        {
            // A fresh GUID keeps every job distinct, and MaxReleaseCount of 1 allows a single
            // release.
            var job = new SecureJob { JobIdentifier = Guid.NewGuid(), SubmittedByUserId = userId, DocumentName = document, MaxReleaseCount = 1, DateSubmitted = submitted, DateExpires = DateTime.Now.AddDays(expiresInDays) };
            // The service takes the models Queue type carrying only the id, which is not the
            // DataLayer Queue that the alias at the top refers to.
            _kernel.Get<ISecureService>().CreateSecureJob(job, new BrareTra.RALNOTEC.Models.Queue { QueueId = queueId });
            return job.SecureJobId;
        }

        /// <summary>
        /// Runs SecureJobList with default paging and returns the rows it lists; the cast throws,
        /// and fails the test, if the action returns anything other than a partial view.
        /// </summary>
        private List<SecureJobListItem> AllHeldJobs(JobSearchCriteriaViewModel criteria)
        {
            var controller = Controller<SecureJobsController>();
            // Marks the request as AJAX, the case in which the list action is expected to answer
            // with a partial view.
            controller.Request.Headers["X-Requested-With"] = "XMLHttpRequest";
            return (List<SecureJobListItem>)((PartialViewResult)controller.SecureJobList(criteria, new PagingInfo())).Model;
        }

        private int NewUser(string name)
        {
            // Creates the user through the user screen and takes the "UserId" value from Create's
            // result through Field.
            return (int)Field(Controller<UserController>().Create(new CreateViewModel { NetworkName = name }), "UserId");
        }

        [Fact]
        public void AdministratorListsEveryUsersHeldJobsByDateRangeQueueAndUser()
        {
            // Two users and two queues give the three jobs distinct owner and queue pairs, so each
            // filter below selects a different subset.
            int jsmith = NewUser("jsmith"), akim = NewUser("akim");
            int floor2 = HeldJobQueue("Floor 2"), floor3 = HeldJobQueue("Floor 3");
            HoldJob(jsmith, floor2, "report.pdf", DateTime.Now);
            HoldJob(akim, floor3, "photo.jpg", DateTime.Now);
            // Submitted three days ago, so the Today range leaves it out, while a window from four
            // to two days back contains it.
            HoldJob(jsmith, floor3, "old.pdf", DateTime.Now.AddDays(-3));

            // Today returns only the two jobs submitted now, whatever their owner or queue.
            var today = AllHeldJobs(new JobSearchCriteriaViewModel { RangeType = PADateRangeType.Today });
            // Sorted before comparing because the list order is not part of what is checked.
            Assert.Equal(new[] { "photo.jpg", "report.pdf" }, today.Select(j => j.DocumentName).OrderBy(n => n));
            Assert.Equal("akim", today.Single(j => j.DocumentName == "photo.jpg").SubmittedBy);
            Assert.Equal("Floor 3", today.Single(j => j.DocumentName == "photo.jpg").SubmittedToQueue);

            // With the All range, the user filter alone returns both of that user's jobs,
            // including the old one.
            Assert.Equal(new[] { "old.pdf", "report.pdf" }, AllHeldJobs(new JobSearchCriteriaViewModel { RangeType = PADateRangeType.All, SubmittedByUserId = jsmith }).Select(j => j.DocumentName).OrderBy(n => n));
            // The custom window from -4 to -2 days contains old.pdf, submitted at -3. The queue
            // filter excludes report.pdf, and the window excludes photo.jpg, submitted today, so
            // exactly one row remains.
            Assert.Equal("old.pdf", AllHeldJobs(new JobSearchCriteriaViewModel { RangeType = PADateRangeType.Custom, CustomFromDate = DateTime.Now.AddDays(-4), CustomToDate = DateTime.Now.AddDays(-2), SubmittedToQueueId = floor3 }).Single().DocumentName);
        }

        [Fact]
        public void AdministratorReleasesAUsersHeldJobToAQueue()
        {
            // An admin user is stored as well as the job's owner. Index is then asked for the
            // owner's jobs by network name, so only that owner's one job may appear.
            NewUser("admin");
            int floor2 = HeldJobQueue("Floor 2"), floor3 = HeldJobQueue("Floor 3");
            int report = HoldJob(NewUser("jsmith"), floor2, "report.pdf", DateTime.Now);

            // Index returns a Task; its third argument selects the user by network name.
            var page = (IndexViewModel)((ViewResult)Controller<SecureJobsController>().Index(new JobSearchCriteriaViewModel(), null, "jsmith").Result).Model;
            // DocumentId carries the secure job id, and HeldAs carries the name of the queue the
            // job was held on.
            Assert.Equal(new object[] { report, "Floor 2" }, new object[] { page.SeqJobs.Single().DocumentId, page.SeqJobs.Single().HeldAs });

            // The job is released to a different queue from the one it was held on; success ends
            // in a redirect.
            Assert.IsType<RedirectToRouteResult>(Controller<SecureJobsController>().IndexRelease(floor3, new List<int> { report }).Result);
            // The released job then appears among the Pending release jobs.
            Assert.Equal("report.pdf", ReleaseJobs(FenvoVoJobStatus.Pending).Single().DocumentName);
        }

        [Fact]
        public void AdministratorDeletesAUsersHeldJob()
        {
            int floor2 = HeldJobQueue("Floor 2");
            int photo = HoldJob(NewUser("akim"), floor2, "photo.jpg", DateTime.Now);

            var delete = new List<JobDeleteRequestViewModel> { new JobDeleteRequestViewModel { JobId = photo, QueueId = floor2 } };
            // DeleteAsync takes each job together with its queue and reports "Success" in its
            // status member.
            Assert.Equal("Success", Field(Controller<SecureJobsController>().DeleteAsync(delete).Result, "status"));
            // ReleasableOnly is false so that even jobs that cannot be released would be listed;
            // an empty list therefore shows the job is gone, not just hidden.
            Assert.Empty(AllHeldJobs(new JobSearchCriteriaViewModel { RangeType = PADateRangeType.All, ReleasableOnly = false }));
        }

        [Fact]
        public void HeldJobIsShownWithTheCustomFieldsToSet()
        {
            // The custom field must exist before Edit runs, because the edit model lists the
            // fields that can be set.
            _kernel.Get<BrareTra.RALNOTEC.DataLayer.ICustomFieldService>().CreateField(new CustomField { Caption = "Project", FieldType = PACustomFieldType.SimpleDropdown });
            int report = HoldJob(NewUser("jsmith"), HeldJobQueue("Floor 2"), "report.pdf", DateTime.Now);

            var shown = (BrareTra.RALNOTEC.Web.ViewModels.SecureJobs.EditViewModel)((ViewResult)Controller<SecureJobsController>().Edit(report)).Model;
            // The custom-field editor's OwnerId is the held job's id, and it lists the single
            // field created above.
            Assert.Equal(new object[] { "report.pdf", "Floor 2", report, "Project" }, new object[] { shown.DocumentName, shown.SubmittedTo, shown.CustomFieldsEdit.OwnerId, shown.CustomFieldsEdit.CustomFields.Single().Caption });
            // The only job stored has the id report, so report + 1 matches none and Edit answers
            // not found.
            Assert.IsType<HttpNotFoundResult>(Controller<SecureJobsController>().Edit(report + 1));
        }

        [Fact]
        public void ReleaseAndDeleteRefuseNoJobsUnknownJobsAndJobsThatCannotBeReleased()
        {
            int floor2 = HeldJobQueue("Floor 2");
            int jsmith = NewUser("jsmith");
            // Submitted two days ago with an expiry of -1 day, so the job is already expired.
            int expired = HoldJob(jsmith, floor2, "expired.pdf", DateTime.Now.AddDays(-2), -1);
            int ready = HoldJob(jsmith, floor2, "ready.pdf", DateTime.Now);
            var controller = Controller<SecureJobsController>();

            // An empty list, an id past the last job created, and an expired job all give "No Job
            // to Release". An unknown queue gives "Internal Error Occurred" instead.
            Assert.Equal("No Job to Release", Field(controller.ReleaseAsync(floor2, new List<int>()).Result, "errormessage"));
            Assert.Equal("No Job to Release", Field(controller.ReleaseAsync(floor2, new List<int> { ready + 1 }).Result, "errormessage"));
            Assert.Equal("Internal Error Occurred", Field(controller.ReleaseAsync(floor2 + 1, new List<int> { ready }).Result, "errormessage"));
            Assert.Equal("No Job to Release", Field(controller.ReleaseAsync(floor2, new List<int> { expired }).Result, "errormessage"));
            // None of the refused releases left a pending release job.
            Assert.Empty(ReleaseJobs(FenvoVoJobStatus.Pending));
            // A null list is refused the same way as a list naming an unknown job.
            Assert.Equal("No Job to Delete", Field(controller.DeleteAsync(null).Result, "errormessage"));
            Assert.Equal("No Job to Delete", Field(controller.DeleteAsync(new List<JobDeleteRequestViewModel> { new JobDeleteRequestViewModel { JobId = ready + 1, QueueId = floor2 } }).Result, "errormessage"));
        }

        [Fact]
        public void HeldJobsCustomFieldsAreStoredOnItsJobAndRefusedForUnknownJobsAndFields()
        {
            // A job row is inserted directly with id 5, so the custom values have a Job row to
            // attach to.
            _database.Execute("INSERT INTO Job (JobId, UserId, DeviceId, DocumentName, DatePrinted) VALUES (5, 1, 7, 'plan.pdf', '2026-11-02 09:00:00')");
            // Returns the job it stored the values on; Field02 is kept as field id 2 with the
            // code.
            var stored = _kernel.Get<ISecureService>().UpdateJobCustomFields(5, new[] { new CustomFieldValue(CustomField.CustomFieldIds.Field02, "P9") });
            Assert.Equal(5, stored.JobId);
            // The SQLite || operator joins FieldId and Code, so the one stored value reads as "2
            // P9".
            Assert.Equal("2 P9", _database.Query("SELECT FieldId || ' ' || Code FROM JobCustomValue WHERE JobId = 5"));

            int held = HoldJob(NewUser("jsmith"), HeldJobQueue("Floor 2"), "report.pdf", DateTime.Now);
            var controller = Controller<SecureJobsController>();
            // An unknown held-job id is reported with the release message even for an inline field
            // update.
            Assert.Equal("No Job to Release", Field(controller.UpdateInline(held + 1, "Field01", "P1"), "errormessage"));
            // The job exists here, so only the unknown field name can cause this refusal.
            Assert.Equal("Unknown Field", Field(controller.UpdateInline(held, "Colour", "P1"), "errormessage"));
            // the SecureJob table keeps no job id: a stored held job has no job to carry the values
            Assert.Equal("Internal Error Occurred", Field(controller.RevertCustomFields(held), "errormessage"));
        }

        [Fact]
        public void QueueHealthIsAskedOfTheQueuesServer()
        {
            // Server 4 has a services address on the loopback interface; server 5 has none.
            _database.Execute("INSERT INTO QueueServer (QueueServerId, Host, ServicesUrl) VALUES (4, 'printsrv', 'http://127.0.0.1:9/'), (5, 'fileshare', NULL);");
            // QueueServerId ties each queue to one of the servers inserted above.
            var queue = new Queue { PrintSpoolName = "Floor 2", PcLogin = "Floor 2", QueueServerId = 4 };
            var onShare = new Queue { PrintSpoolName = "Floor 3", PcLogin = "Floor 3", QueueServerId = 5 };
            _kernel.Get<BrareTra.RALNOTEC.DataLayer.IQueueService>().CreateQueue(queue);
            _kernel.Get<BrareTra.RALNOTEC.DataLayer.IQueueService>().CreateQueue(onShare);

            // nothing answers at the first server's services address; the second has none
            Assert.Equal("Queue Health check failed to communicate with client server.", Controller<SecureJobsController>().GetQueueHealth(queue.QueueId).Result);
            // Both cases give the same message, so a missing services address cannot be told apart
            // from one that does not answer.
            Assert.Equal("Queue Health check failed to communicate with client server.", Controller<SecureJobsController>().GetQueueHealth(onShare.QueueId).Result);
        }
    }
}

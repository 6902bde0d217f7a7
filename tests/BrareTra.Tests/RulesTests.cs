/*
 * Stores rules through RuleService and runs them against a JobSubmission from the
 * JobInitialization stage to the JobSave stage, reading the outcome off the returned results. Each
 * test creates its rules in order, sometimes with supporting rows such as a custom field, print
 * profile, printer or group membership. It then checks which flags the matching actions set:
 * DoNotHold shows as IgnoreSecureHold, IgnoreAllLimits as IgnoreAllLimits, and
 * DoNotDeductFromBalance as IgnoreBalances. Rule order, enabled state and a stop action decide
 * which actions take effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// Rules stored in a database made from the shipped schema, evaluated for a job by RuleService.
    /// </summary>
    [Collection("Database")]
    public class RulesTests : IDisposable
    {
        /// <summary>
        /// One fresh database per test, since xUnit makes a new instance for each test.
        /// </summary>
        private readonly SchemaDatabase _database = new SchemaDatabase();
        /// <summary>
        /// Fields initialise in declaration order, so the service is built after the database. It
        /// takes no connection of its own.
        /// </summary>
        private readonly RuleService _service = new RuleService(new UnitOfWorkFactory(), new RepositoryFactory());

        public void Dispose()
        {
            _database.Dispose();
        }

        /// <summary>
        /// Every rule the tests make starts enabled, with exactly one condition and one action.
        /// Tests add conditions, or clear Enabled, on the returned object before creating it.
        /// </summary>
        private static Rule NewRule(string name, int order, RuleCondition condition, RuleAction action)
        {
            return new Rule
            {
                Name = name,
                RuleOrder = order,
                Enabled = true,
                Conditions = new List<RuleCondition> { condition },
                Actions = new List<RuleAction> { action }
            };
        }

        [Fact]
        public void StoredRulesAreEvaluatedForAJob()
        {
            var project = new CustomField { Caption = "Project", FieldType = PACustomFieldType.SimpleDropdown };
            // CreateField fills in FieldId on the object, and the action below refers to that id.
            new CustomFieldService().CreateField(project);
            // Create reports success in its result rather than throwing. The title condition is
            // met by "Quarterly Report.pdf" despite the capital R, so Contains matches without
            // regard to case.
            Assert.True(_service.Create(NewRule("Reports get the project field", 1,
                new RuleConditionDocumentTitle { Operator = RuleOperatorType.Contains, MatchToValue = "report" },
                new RuleActionSetCustomFields { IncludedCustomFields = new List<int> { project.FieldId } })).Success);
            Assert.True(_service.Create(NewRule("Lab computer prints at once", 2,
                new RuleConditionComputerName { Operator = RuleOperatorType.Is, MatchToValue = "LAB-PC" },
                new RuleActionDoNotHold())).Success);

            // Rules run from the initialization stage through the save stage, and ProcessedToStage
            // reports the last stage reached.
            var results = _service.ProcessRulesForJob(
                new JobSubmission { DocumentName = "Quarterly Report.pdf", ComputerName = "DESK-1" },
                PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave);

            // The title condition matches, so its action set the custom field.
            Assert.True(results.CustomFieldsAreSet);
            Assert.Equal(new[] { "Project" }, results.CustomFieldList.Select(f => f.Caption));
            // The computer condition doesn't, so the job is still held.
            Assert.False(results.IgnoreSecureHold);
            Assert.Equal(PAJobProcessingStage.JobSave, results.ProcessedToStage);
        }
        [Fact]
        public void StopRuleEndsProcessingAndDisabledRulesNeverRun()
        {
            // This condition matches every job the test submits, so each rule's outcome depends
            // only on its order, its enabled state and the stop action.
            var anyJob = new RuleConditionComputerName { Operator = RuleOperatorType.Is, MatchToValue = "DESK-1" };
            _service.Create(NewRule("Stop", 1, anyJob, new RuleActionStopRuleProcessing()));
            // Clone gives each rule its own condition instance instead of sharing one object
            // between rules.
            _service.Create(NewRule("After the stop", 2, anyJob.Clone<RuleConditionComputerName>(), new RuleActionIgnoreAllLimits()));
            // Order 0 would put this rule ahead of the stop rule, so its DoNotHold would show in
            // the results if disabled rules ran.
            var disabled = NewRule("Disabled", 0, anyJob.Clone<RuleConditionComputerName>(), new RuleActionDoNotHold());
            disabled.Enabled = false;
            _service.Create(disabled);

            var results = _service.ProcessRulesForJob(new JobSubmission { ComputerName = "DESK-1" },
                PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave);

            // The stop rule ran, the IgnoreAllLimits rule after it did not, and the disabled rule
            // set no hold flag.
            Assert.True(results.StopProcessing);
            Assert.False(results.IgnoreAllLimits);
            Assert.False(results.IgnoreSecureHold);
        }
        [Fact]
        public void MovingARuleUpChangesTheOrderRulesRunIn()
        {
            var condition = new RuleConditionComputerName { Operator = RuleOperatorType.Is, MatchToValue = "DESK-1" };
            var first = NewRule("First", 1, condition, new RuleActionSetTrackOption { TrackOption = PATrackOption.TrackOnly });
            var second = NewRule("Second", 2, condition.Clone<RuleConditionComputerName>(), new RuleActionSetTrackOption { TrackOption = PATrackOption.Ignore });
            _service.Create(first);
            _service.Create(second);

            // Moving Second up puts it ahead of First, and GetRules returns the rules in that
            // order.
            _service.UpdateRuleOrder(second.CustomRuleId, RuleOrderChangeType.Up);

            Assert.Equal(new[] { "Second", "First" }, _service.GetRules().Select(r => r.Name));
            // The track option is taken from the first rule that sets one.
            var results = _service.ProcessRulesForJob(new JobSubmission { ComputerName = "DESK-1" },
                PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave);
            // Second now runs first, so its Ignore wins over First's TrackOnly.
            Assert.Equal(PATrackOption.Ignore, results.TrackOption);
        }
        [Fact]
        public void APriceProfileSetAfterATrackOptionStillPricesTheJob()
        {
            // The print profile carries the price profile. Create fills in PriceProfileId, which
            // is read below when the action is built.
            var profile = new PrintProfile { Name = "Lab", BasicRules = new BasicRules { PriceProfile = new PriceProfile { BWUnitCost = 0.05m } } };
            Assert.True(new PrintProfileService(new UnitOfWorkFactory(), new RepositoryFactory()).Create(profile).Success);
            var condition = new RuleConditionComputerName { Operator = RuleOperatorType.Is, MatchToValue = "DESK-1" };
            _service.Create(NewRule("Track only", 1, condition, new RuleActionSetTrackOption { TrackOption = PATrackOption.TrackOnly }));
            _service.Create(NewRule("Lab prices", 2, condition.Clone<RuleConditionComputerName>(),
                new RuleActionSetPriceProfile { PriceProfileId = profile.BasicRules.PriceProfile.PriceProfileId }));

            var results = _service.ProcessRulesForJob(new JobSubmission { ComputerName = "DESK-1" },
                PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave);

            // Rule 1's track option and rule 2's price profile both apply, so setting a track
            // option doesn't stop later rules.
            Assert.Equal(PATrackOption.TrackOnly, results.TrackOption);
            Assert.Equal(0.05m, results.PriceProfile.BWUnitCost);
        }
        [Fact]
        public void ANewRuleTakesThePlaceItNamesAndAnEditedOneMoves()
        {
            var condition = new RuleConditionComputerName { Operator = RuleOperatorType.Is, MatchToValue = "DESK-1" };
            _service.Create(NewRule("First", 1, condition, new RuleActionDoNotHold()));
            _service.Create(NewRule("Second", 2, condition.Clone<RuleConditionComputerName>(), new RuleActionIgnoreAllLimits()));
            // Order 1 is already taken by First. Creating Inserted there pushes First and Second
            // down one place each.
            var inserted = NewRule("Inserted", 1, condition.Clone<RuleConditionComputerName>(), new RuleActionStopRuleProcessing());
            _service.Create(inserted);
            Assert.Equal(new[] { "Inserted", "First", "Second" }, _service.GetRules().Select(r => r.Name));

            // Moving the rule to order 3 through Update shifts the other two back up. The orders
            // stay 1, 2, 3, with no gap and no duplicate.
            inserted.RuleOrder = 3;
            _service.Update(inserted);
            var rules = _service.GetRules();
            Assert.Equal(new[] { "First", "Second", "Inserted" }, rules.Select(r => r.Name));
            Assert.Equal(new[] { 1, 2, 3 }, rules.Select(r => r.RuleOrder));
        }
        [Fact]
        public void ConditionsReadTheJobMadeFromTheSubmission()
        {
            _service.Create(NewRule("Many copies print at once", 1,
                new RuleConditionCopies { Operator = RuleOperatorType.IsGreaterThanOrEqual, ValueOne = 10 },
                new RuleActionDoNotHold()));
            _service.Create(NewRule("Printing to a file has no limits", 2,
                new RuleConditionPrintedToFile { Operator = RuleOperatorType.Is, PrintedToFile = true },
                new RuleActionIgnoreAllLimits()));

            // PrintedToFile is left unset on the submission, so the printed-to-file condition
            // fails while 20 copies meet the copies condition.
            var results = _service.ProcessRulesForJob(
                new JobSubmission { ComputerName = "DESK-1", CostDrivers = new JobCostDrivers { Copies = 20 } },
                PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave);

            // 20 copies match the copies condition; the job went to a printer, not a file.
            Assert.True(results.IgnoreSecureHold);
            Assert.False(results.IgnoreAllLimits);
        }

        [Fact]
        public void CostAndPageConditionsReadTheJobsFigures()
        {
            // Five conditions on one rule, each set so that the job below passes it.
            var rule = NewRule("Long mono jobs print at once", 1,
                new RuleConditionTotalPages { Operator = RuleOperatorType.IsGreaterThan, ValueOne = 11 }, new RuleActionDoNotHold());
            // MonoUnits and BaseCost sit exactly on their thresholds: 12 units against 12, and
            // 1.20 against 1.2. For the rule to match, IsGreaterThanOrEqual must count equality as
            // a match.
            rule.Conditions.Add(new RuleConditionMonoUnits { Operator = RuleOperatorType.IsGreaterThanOrEqual, ValueOne = 12m });
            rule.Conditions.Add(new RuleConditionBaseCost { Operator = RuleOperatorType.IsGreaterThanOrEqual, ValueOne = 1.2m });
            rule.Conditions.Add(new RuleConditionTotalCost { Operator = RuleOperatorType.IsLessThan, ValueOne = 2m });
            rule.Conditions.Add(new RuleConditionTotalUnits { Operator = RuleOperatorType.IsGreaterThan, ValueOne = 11m });
            Assert.True(_service.Create(rule).Success);

            // A single page set of 12 black-and-white pages at a base cost of 0.10 per unit.
            var results = _service.ProcessRulesForJob(new JobSubmission { CostDrivers = new JobCostDrivers { BaseBWUnitCost = 0.10m,
                PageSets = new List<PageSet> { new PageSet { BWPages = 12 } } } }, PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave);

            // 12 pages, 12 mono units at 0.10: a base and total cost of 1.20
            Assert.True(results.IgnoreSecureHold);
        }

        [Fact]
        public void NupConditionMatchesJobsByImagesPerSheetAndRefusesAValueNoSheetHolds()
        {
            // Create refuses an n-up value of 0 and reports that as a failure in its result.
            Assert.False(_service.Create(NewRule("No sheet holds 0 images", 1,
                new RuleConditionJobNupValue { Operator = RuleOperatorType.Is, JobNupValue = 0 }, new RuleActionDoNotHold())).Success);
            Assert.True(_service.Create(NewRule("4-up jobs print at once", 1,
                new RuleConditionJobNupValue { Operator = RuleOperatorType.IsGreaterThanOrEqual, JobNupValue = 4 },
                new RuleActionDoNotHold())).Success);

            // Runs the stored rules for a submission with the given NUpCount.
            Func<int, RuleResults> process = nup => _service.ProcessRulesForJob(
                new JobSubmission { ComputerName = "DESK-1", CostDrivers = new JobCostDrivers { NUpCount = nup } },
                PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave);

            // 4 >= 4 matches, while 2 does not.
            Assert.True(process(4).IgnoreSecureHold);
            Assert.False(process(2).IgnoreSecureHold);
        }

        [Fact]
        public void SendEmailActionDeliversThroughTheConfiguredMailServer()
        {
            // Port 0 lets the system pick a free port, and LocalEndpoint then passes that port to
            // the mail settings.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The receiving task completes with the text of the one mail the listener accepts,
            // read below through Result.
            var receiving = NotificationTests.ReceiveOneMail(listener);
            // The action sends through the stored mail server settings, so these are pointed at
            // the listener before the rule runs.
            new SettingsService().UpdateEmailSettings(new EmailServerSettings
            {
                EmailServer = "127.0.0.1",
                EmailServerPort = (ushort)((IPEndPoint)listener.LocalEndpoint).Port,
                EmailAddressSystem = "braretra@localhost",
                EmailAddressNotifications = "admin@localhost"
            });
            _service.Create(NewRule("Tell the print room", 1,
                new RuleConditionDocumentTitle { Operator = RuleOperatorType.Contains, MatchToValue = "poster" },
                new RuleActionSendEmail { From = "rules@localhost", To = "printroom@localhost", Subject = "Poster printed", Message = "A poster was printed." }));

            _service.ProcessRulesForJob(new JobSubmission { DocumentName = "Big poster.pdf", ComputerName = "DESK-1" },
                PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave);
            // Waiting at most 30 seconds means a mail that never arrives fails the test instead of
            // hanging it. The listener is stopped before the assertions either way.
            var delivered = receiving.Wait(TimeSpan.FromSeconds(30));
            listener.Stop();

            Assert.True(delivered);
            var mail = receiving.Result;
            // The action's To address appears in the SMTP RCPT TO command, and its Subject appears
            // as the message header.
            Assert.Contains("RCPT TO:<printroom@localhost>", mail);
            Assert.Contains("Subject: Poster printed", mail);
        }
        [Fact]
        public void GroupConditionsSeeTheGroupsOfTheJobsUserAndPrinter()
        {
            new UserService().AddToGroup(4, 50);
            _service.Create(NewRule("Staff print at once", 1,
                new RuleConditionUserGroup { Operator = RuleOperatorType.Is, MatchToObjectId = 50 },
                new RuleActionDoNotHold()));
            _service.Create(NewRule("Plotters have no limits", 2,
                new RuleConditionPrinterGroup { Operator = RuleOperatorType.Is, MatchToObjectId = 70 },
                new RuleActionIgnoreAllLimits()));
            // Printer 3 is added with print profile 2 and placed in no group, so the printer-group
            // rule has nothing to match.
            _database.Execute("INSERT INTO Printer (DeviceId, Name, PrintProfileId) VALUES (3, 'Lab laser', 2)");
            _service.Create(NewRule("Profile 2 printers are free", 3,
                new RuleConditionPrinterProfile { Operator = RuleOperatorType.Is, MatchToObjectId = 2 },
                new RuleActionDoNotDeductFromBalance()));

            // The group and profile conditions find the user's groups, and the printer's groups
            // and profile, from UserId and DeviceId.
            var results = _service.ProcessRulesForJob(new JobSubmission { UserId = 4, DeviceId = 3, ComputerName = "DESK-1" },
                PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave);

            // User 4 is in group 50; printer 3 is in no group, and has print profile 2.
            Assert.True(results.IgnoreSecureHold);
            Assert.False(results.IgnoreAllLimits);
            Assert.True(results.IgnoreBalances);
        }
    }
}

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules {
    /// <summary>
    /// Holds state between calls through the cached paper sizes and current criteria fields, so one
    /// instance should not serve concurrent jobs.
    /// </summary>
    public class RuleService : BaseService, IRuleService {
        private List<PaperSize> _paperSizes;
        private RuleCriteria _currRuleCriteria;

        public RuleService() {
        }

        /// <summary>
        /// Hands both factories to the base class; data access depends on this overload.
        /// </summary>
        public RuleService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory) {
        }

        public ValidateResult Create(Rule newRule) {
            return null;
        }

        public ValidateResult Delete(int ruleId) {
            return null;
        }

        public Rule Get(int ruleId) {
            return null;
        }

        public ValidateResult Update(Rule toUpdate) {
            return null;
        }

        public RuleResults ProcessRulesForRelease(SecureJob toRelease, bool preRelease) {
            return null;
        }

        public RuleResults GetCustomFieldsForJob(JobSubmission currentJob) {
            return null;
        }

        /// <summary>
        /// When mode is omitted it defaults to Full; startAt and stopAfter bound the processing
        /// stages.
        /// </summary>
        public RuleResults ProcessRulesForJob(JobSubmission currentJob, PAJobProcessingStage startAt,
                                              PAJobProcessingStage stopAfter,
                                              NorlaRiaProcessingMode mode = NorlaRiaProcessingMode.Full) {
            return null;
        }

        /// <summary>
        /// With the default of false, disabled rules are included as well.
        /// </summary>
        public List<Rule> GetRules(bool enabledOnly = false) {
            return null;
        }

        public void UpdateRuleOrder(int ruleId, NorlaRiaOrderChangeType typeOfChange) {
        }

        private void AddToCollectionAndSortByOrder(Rule newRule) {
        }

        private void CorrectRuleOrders(Rule excludeRule = null) {
        }

        private void ChangeOrder(int ruleId, NorlaRiaOrderChangeType type) {
        }

        private void ChangeOrderForCollection(ObservableCollection<Rule> collToChange) {
        }

        private List<PaperSize> GetApplicablePrintPapers(PriceProfile profile) {
            return null;
        }

        private bool ShouldRuleStopProcessing(RuleResults results, Job job, PAJobProcessingStage currStage) {
            return true;
        }

        /// <summary>
        /// The override parameter is optional and defaults to null.
        /// </summary>
        private RuleCriteria GetBaseCriteria(JobSubmission job, List<Rule> rules, PAJobProcessingStage currStage,
                                             RuleCriteria overrideCriteria = null) {
            return null;
        }

        private void MergeAddedCustomFields(RuleResults results) {
        }

        private SystemSettings GetSystemSettings() {
            return null;
        }

        private Computer GetComputerFromLocation(string computerLocation) {
            return null;
        }

        private void DownloadMatchesIfApplicable(List<Rule> rules, RuleCriteria parentCriteria) {
        }

        private User GetUserFromId(int userId) {
            return null;
        }

        private Printer GetPrinterWithId(int printerId) {
            return null;
        }

        private Application GetApplicationByName(string name) {
            return null;
        }

        private List<CustomField> GetCustomFields() {
            return null;
        }

        private ValidateResult CheckStopWords(Rule newRule) {
            return null;
        }

        private ValidateResult CheckOrders(bool increasing) {
            return null;
        }

        private void CheckBuiltInFile(RuleResults results) {
        }
    }
}

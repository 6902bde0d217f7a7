using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Runtime.Caching;
using BrareTra.Common;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Database.DAO;
using BrareTra.RALNOTEC.Database.DAO.Repositories;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Server.SystemAccess.Directory;
using BrareTra.RALNOTEC.Server.SystemAccess.Directory.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Service that creates, updates, deletes, lists and reorders print job rules, and evaluates
    /// them when a job is submitted or released.
    /// </summary>
    public class RuleService : BaseService, IRuleService
    {
        private List<PaperSize> _paperSizes;
        private RuleCriteria _sizeCritera;
        

        /* Leave this constructor here so our DI container can take care of it.*/
        public RuleService()
        {
            
        }
        public RuleService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
           
        }
        public ValidateResult Create(Rule newRule)
        {
            return null;
        }

        public ValidateResult Delete(int ruleId)
        {
            return null;
        }

        public Rule Get(int ruleId)
        {
            return null;
        }

        public ValidateResult Update(Rule toUpdate)
        {
            return null;
        }
        /// <summary>
        /// This method processes the new rule priority system.
        /// We now process all the costing and anything that can be process independant 
        /// of a a secure job. Once released, we then process the top priority rule by 
        /// itself to determine which secure job it should be processed on.
        /// 
        /// The old system would process each rule in turn and savej on it until all of 
        /// the rules have been processed, the job does not get a chance to open.
        /// </summary>
        /// <param name="toRelease"></param>
        /// <param name="preRelease"></param>
        /// <returns></returns>
        public RuleResults ProcessRulesForRelease(SecureJob toRelease, bool preRelease)
        {
            return null;
        }


        /// <summary>
        /// This method processes just the custom fields for the job before it is sent to the 
        /// system to be watermarked. 
        /// </summary>
        /// <param name="currentJob"></param>
        /// <returns></returns>
        public RuleResults GetCustomFieldsForJob(JobSubmission currentJob)
        {
            return null;
        }

        /// <summary>
        /// If the mode parameter is 'Full', this method processes the rules for a job based on a few piece of criteria.
        ///     - UserName
        ///     - ComputerName
        ///     - File properties
        ///     - Pagecount
        ///     - PaperSize
        ///     - Color
        ///     - DocNotes etc
        /// It then determines the actions to process and does so in priority order from top to bottom.
        /// Colour rules are governed by watermarking settings so will ALWAYS be processed.
        /// As such, ANY rule will always be processed based only on the JobProcessingStep that has been specified.
        /// 
        /// If the mode is 'SimpleCriteria', and a job processing stage is specified, we look on the JobMessages table for the latest message
        /// that is > than the specified JobProcessStep we are to process to. This is done by checking the MessageType and Message. The MessageType
        /// indicates what lead to the message and the Message gives the return status that lead to that message i.e. Colour, DocumentType or Normal.
        /// There were no costings processed here as it is unnecessary to do so at this stage.
        /// 
        /// To process colour rules up to a certain stage, set the PAJOB_MESSAGE.MESSAGE to Colour and the PAJOB_MESSAGE.TEXT to 'Watermarking'
        /// To only process colour rules up to and defined stage but do not proceed to Normal after , set the PAJOB_MESSAGE.MESSAGE to Colour and the PAJOB_MESSAGE.TEXT to 'Processing Done'
        /// To process for document types set the PAJOB_MESSAGE.MESSAGE to DocumentType and the PAJOB_MESSAGE.TEXT to 'Watermarking'
        /// To only process document type rules up to a certain stage but not Normal after, set the PAJOB_MESSAGE.MESSAGE to DocumentType and the PAJOB_MESSAGE.TEXT to 'Processing Done'
        /// To process for Normal rules only, set the PAJOB_MESSAGE.MESSAGE to Normal and the PAJOB_MESSAGE.TEXT to 'Processing Done', this will stop all date base inserts, so shouldn't be used
        /// for any rule action that requires a database insert
        /// 
        /// When a job is at the 'SimpleCriteria' processing stage, colour rules are processed as usual but do not insert into the database.
        /// When processing the 'SimpleCriteria'  processing stage at the 'FullCriteria' stage, i.e , Rule.Type = 'FullCriteria', all colour related rules are processed as per
        /// the high priority rule properties
        /// 
        /// </summary>
        /// <param name="currentJob"></param>
        /// <param name="startAt"></param>
        /// <param name="stopAfter"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public RuleResults ProcessRulesForJob(JobSubmission currentJob, PAJobProcessingStage startAt, PAJobProcessingStage stopAfter, RuleProcessingMode mode = RuleProcessingMode.Full)
        {
            return null;
        }

        /// <summary>
        /// Returns all of the currently configured rules.
        /// </summary>
        /// <param name="enabledOnly"></param>
        /// <returns></returns>
        public List<Rule> GetRules(bool enabledOnly = false)
        {
            return null;
        }

        /// <summary>
        /// This method updates the order in which rules are processed. 
        /// 
        /// </summary>
        /// <param name="ruleId"></param>
        /// <param name="typeOfChange"></param>
        public void UpdateRuleOrder(int ruleId, RuleOrderChangeType typeOfChange)
        {
            // The rule being moved is loaded separately from the list below, and its
            // UserInterfaceOrder is the value swapped with its neighbour's.
            var rule = Get(ruleId);

            //Let's first update the UserInterfaceOrder for any rules sitting above/below our current one.
            var unitOfWork = _unitOfWorkFactory.Create();
            var ruleRepo = _repositoryFactory.CreateRepository<IRuleRepository>(unitOfWork);

            // Rules of type "SystemRule" are left out, so they never take part in a move and are
            // never swapped with a user rule. Sorting by UserInterfaceOrder makes neighbouring
            // list positions match the order shown in the interface.
            var rules = ruleRepo.Get().Where(x => x.TYPE != "SystemRule").OrderBy(x=>x.UserInterfaceOrder).ToList();

            // This is a position in the filtered, sorted list, not the UserInterfaceOrder value
            // itself.
            var currentIndex = rules.FindIndex(x => x.ID == ruleId);

            // && binds tighter than ||, so this reads as "first rule moving up, or last rule
            // moving down". In both cases there is no neighbour to swap with, so nothing is saved
            // and no message is sent.
            if (currentIndex == 0 && typeOfChange == RuleOrderChangeType.MoveUp || 
                currentIndex == rules.Count-1 && typeOfChange == RuleOrderChangeType.MoveDown) return;

            // The prefix operators move currentIndex to the neighbour before indexing. For
            // example, with the rule at position 2, MoveUp picks rules[1] and MoveDown picks
            // rules[3].
            var otherRule = typeOfChange == RuleOrderChangeType.MoveUp
                ? rules[--currentIndex]
                : rules[++currentIndex];

            if (otherRule != null)
            {
                // Only the two stored order values are exchanged; no other rules are renumbered.
                // For example, if the rule has 20 and the one above it has 10, afterwards the rule
                // has 10 and the other has 20. Any gaps in the numbering stay as they were.
                var otherIndex = otherRule.UserInterfaceOrder;
                otherRule.UserInterfaceOrder = rule.UserInterfaceOrder;
                rule.UserInterfaceOrder = otherIndex;

                // Mapping happens after the swap, so both entities carry their new order values.
                var daoOtherRule = Mapper.Map<RULE>(otherRule);
                var daoThisRule = Mapper.Map<RULE>(rule);

                // Both updates go through the same unit of work and are committed by one
                // SaveChanges call, so the two new positions are written together.
                ruleRepo.Update(daoOtherRule);
                ruleRepo.Update(daoThisRule);
                unitOfWork.SaveChanges();

                // The message names the neighbouring rule, which is the one displaced by the move.
                var message = new JobMessage()
                {
                    Message = otherRule.Name + " order changed",
                    Text = "Rule order changed"
                };

                // The notification is sent only after the changes have been saved.
                JobServer.Instance.AddMessageToUSer(message, "Service");
            }
        }
        #region private methods

        
        private void AddRuleToExistingCache(Rule a)
        {
        }

        private void CacheRules(Rule a = null)
        {
        }

        private void ChangeRuleOrder(int ruleId, RuleOrderChangeType typeOfChange)
        {
        }

        private void UpdateInterfaceOrder(ObservableCollection<Rule> rules)
        {
        }

        private List<PaperSize> GetPaperSizes(PriceProfile p)
        {
           return null;
        }

        private bool DoCollations(RuleResults r, Job j, PAJobProcessingStage stepBeforeMessageInsert)
        {
           
            return true;
        }

        private RuleCriteria GetRuleCriteria(JobSubmission currentJob, List<Rule> rules, PAJobProcessingStage stepBeforeMessageInsert, RuleCriteria criteria = null)
        {
            return null;
        }

        private void HandleSeparationSheetsInCustomFields(RuleResults r)
        {

        }
        private SystemSettings SystemSettings()
        {
            return null;
        }

        private Computer GetComputerByName(string name)
        {
          return null;
        }

        private void UpdateResultsWithComputerData(List<Rule> rules, RuleCriteria criteria)
        {
            
        }
        private User UserById(int id)
        {
            return null;
        }

        private Printer PrinterById(int id)
        {
         return null;
        }
        private Application ApplicationByName(string name)
        {
            return null;
        }

        private List<CustomField> GetCustomFields()
        {
            return null;
        }

        private ValidateResult ValidateRule(Rule r)
        {
            return null;
        }

        ValidateResult BuildFailedValidationResult(bool noUsers)
        {
           return null;
        }
        private void SetColourRulesForSeparationNotification(RuleResults r)
        {
            
        }


        #endregion
    }
}

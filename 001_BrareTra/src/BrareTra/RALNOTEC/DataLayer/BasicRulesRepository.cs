/*
 * Removes and merges the rule collections of a rules owner (counter, paper and coverage rules,
 * usages and limits) through the Entity Framework context DB.Db, for subclasses that persist a
 * concrete owner type. DeleteRulesOwner empties the collections one after another, removing
 * attached price profiles first and saving after each step, then hands every limit id to a
 * LimitRepository. UpdateRulesOwner copies the owner's scalar values. Then, for each incoming
 * collection that is not null, it drops entries whose id is missing, updates entries that already
 * exist and adds clones of new ones. Limits go through LimitRepository in both paths instead of
 * the owner's collection.
 */
using BrareTra.RALNOTEC.Models;
using System;
using System.Linq;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Constraining T to BasicRulesOwner gives both methods the CounterRules, PaperRules, Usages,
    /// CoverageRules and Limits collections on every owner a subclass passes in.
    /// </summary>
    internal abstract class BasicRulesRepository<T> : BaseRepository<T> where T : BasicRulesOwner
    {
        /// <summary>
        /// Works on toDelete as held by DB.Db: clearing its collections only reaches the database
        /// through the SaveChanges calls on that context. The owner row itself is not removed here.
        /// </summary>
        protected void DeleteRulesOwner(T toDelete)
        {
            // remove PriceProfile from counters
            foreach (var c in toDelete.CounterRules)
            {
                // Each price profile is removed while its rule is still attached and still gives
                // access to it.
                if (c.PriceProfile != null) DeletePriceProfile(c.PriceProfile, false);
            }
            toDelete.CounterRules.Clear();
            
            // Saving after each collection commits the steps one at a time, so a failure in a
            // later step leaves the earlier ones already stored.
            DB.Db.SaveChanges();

            // remove PaperRules

            toDelete.PaperRules.Clear();
            DB.Db.SaveChanges();

            // Usages follow the same order as counter rules: price profiles first, then the
            // collection is cleared.
            foreach (var u in toDelete.Usages)
            {
                if (u.PriceProfile != null) DeletePriceProfile(u.PriceProfile, false);
            }
            // remove Usage
            toDelete.Usages.Clear();
            DB.Db.SaveChanges();


            // remove CoverageRules
            foreach (var c in toDelete.CoverageRules)
            {
                if (c.PriceProfile != null) DeletePriceProfile(c.PriceProfile, false);
            }
            DB.Db.SaveChanges();
            toDelete.CoverageRules.Clear();
            DB.Db.SaveChanges();



            // remove Limit
            DB.Db.SaveChanges();
            var limitRepo = new LimitRepository();
            // Limits are deleted by id through their own repository; the owner's Limits collection
            // is not cleared in this method.
            foreach (var l in toDelete.Limits)
            {
                limitRepo.Delete(l.Id);
            }
        }

        /// <summary>
        /// A null collection on updateTo leaves that collection untouched, while an empty one sends
        /// every current entry to removal. Example: stored counter ids {1, 2}, incoming {1, 5}.
        /// Rule 2 is logically deleted and 1 is updated in place. Id 5 is looked up and, if no row
        /// has it, inserted as a clone. Nothing here calls SaveChanges on DB.Db, so the caller must
        /// save.
        /// </summary>
        protected void UpdateRulesOwner(T existing, T updateTo)
        {
            // Writes the incoming scalars into CurrentValues, so only differences against the
            // tracked entity's original state are saved.
            DB.Db.Entry(existing).CurrentValues.SetValues(updateTo);

            if (updateTo.CounterRules != null)
            {
                // Merge existing patterns with the incoming ones.
                var incomingIds = (from pattern in updateTo.CounterRules select pattern.Id).ToList();
                // ToList takes a snapshot of the rules to drop, so the loop does not enumerate the
                // live collection while LogicallyDeleteCounterRule runs.
                foreach (var existingCounter in (from c in existing.CounterRules where !incomingIds.Contains(c.Id) select c).ToList())
                {
                    LogicallyDeleteCounterRule(existingCounter);
                }
                foreach (var incomingCounter in updateTo.CounterRules)
                {
                    // The lookup runs against the whole BasicCounterRules set, not just this
                    // owner's rules, so an id held by another owner is updated rather than
                    // inserted.
                    var existingCounter = DB.Db.BasicCounterRules.SingleOrDefault(m => m.Id == incomingCounter.Id);
                    if (existingCounter != null)
                    {
                        DB.Db.Entry(existingCounter).CurrentValues.SetValues(incomingCounter);
                        // Both sides have a profile: update it. Only the incoming rule has one:
                        // add it. Only the stored rule has one: nothing is done to it here.
                        if (existingCounter.PriceProfile != null && incomingCounter.PriceProfile != null)
                            UpdatePriceProfile(existingCounter.PriceProfile, incomingCounter.PriceProfile, false);
                        else if (incomingCounter.PriceProfile != null)
                            AddPriceProfile(incomingCounter.PriceProfile, BasicObject.PARCanDelete.Yes, null, false);
                    }
                    else
                    {
                        // Insert the new one.
                        if (incomingCounter.PriceProfile != null)
                            AddPriceProfile(incomingCounter.PriceProfile, BasicObject.PARCanDelete.Yes, null, false);
                        // What is stored is the CloneWithAssociations result flagged
                        // PARCanDelete.Yes, not the incoming object itself.
                        var model = incomingCounter.CloneWithAssociations();
                        model.PARCanDelete = BrareTra.RALNOTEC.Models.BasicObject.PARCanDelete.Yes;
                        existing.CounterRules.Add(model);
                    }
                }
            }
            if (updateTo.PaperRules != null)
            {

                // Merge existing patterns with the incoming ones.
                var incomingPaperIds = (from pattern in updateTo.PaperRules select pattern.Id).ToList();
                foreach (var existingPaper in (from c in existing.PaperRules where !incomingPaperIds.Contains(c.Id) select c).ToList())
                {
                    LogicallyDeletePaperRule(existingPaper);
                }
                foreach (var incomingPaper in updateTo.PaperRules)
                {
                    // No price profile is handled for paper rules, so a match only gets its scalar
                    // values copied.
                    if (DB.Db.BasicPaperRules.Any(m => m.Id == incomingPaper.Id))
                    {
                        // Update existing one.
                        var existingPaper = DB.Db.BasicPaperRules.Single(m => m.Id == incomingPaper.Id);
                        DB.Db.Entry(existingPaper).CurrentValues.SetValues(incomingPaper);
                    }
                    else
                    {
                        // Insert the new one.
                        var model = incomingPaper.CloneWithAssociations();
                        model.PARCanDelete = BasicObject.PARCanDelete.Yes;
                        existing.PaperRules.Add(model);
                    }
                }
            }
            if (updateTo.CoverageRules != null)
            {
                // Merge existing patterns with the incoming ones.
                var incomingIds = (from pattern in updateTo.CoverageRules select pattern.Id).ToList();
                foreach (var existingCoverage in (from c in existing.CoverageRules where !incomingIds.Contains(c.Id) select c).ToList())
                {
                    LogicallyDeleteCoverageRule(existingCoverage);
                }
                foreach (var incomingCoverage in updateTo.CoverageRules)
                {
                    if (DB.Db.BasicCoverageRules.Any(m => m.Id == incomingCoverage.Id))
                    {
                        // Update existing one.
                        var existingCoverage = DB.Db.BasicCoverageRules.Single(m => m.Id == incomingCoverage.Id);
                        DB.Db.Entry(existingCoverage).CurrentValues.SetValues(incomingCoverage);
                        
                        if (existingCoverage.PriceProfile != null && incomingCoverage.PriceProfile != null)
                            UpdatePriceProfile(existingCoverage.PriceProfile, incomingCoverage.PriceProfile, false);
                        else if (incomingCoverage.PriceProfile != null)
                            AddPriceProfile(incomingCoverage.PriceProfile, BasicObject.PARCanDelete.Yes, null, false);
                    }
                    else
                    {
                        if (incomingCoverage.PriceProfile != null)
                            AddPriceProfile(incomingCoverage.PriceProfile, BasicObject.PARCanDelete.Yes, null, false);
                        // Insert the new one.
                        var model = incomingCoverage.CloneWithAssociations();
                        model.PARCanDelete = BasicObject.PARCanDelete.Yes;
                        existing.CoverageRules.Add(model);
                    }
                }
            }
            if (updateTo.Limits != null)
            {
                // Merge existing patterns with the incoming ones.
                
                var limitRepo = new LimitRepository();
                var incomingIds = (from pattern in updateTo.Limits select pattern.Id).ToList();
                // Limits missing from the incoming list are deleted outright through
                // LimitRepository, while the rules above are only logically deleted.
                foreach (var existingLimit in (from c in existing.Limits where !incomingIds.Contains(c.Id) select c).ToList())
                {
                    limitRepo.Delete(existingLimit.Id);
                }
                foreach (var incomingLimit in updateTo.Limits)
                {
                    // A limit counts as existing only when this owner already holds its id, so an
                    // id known elsewhere still goes to Create.
                    if (existing.Limits.Any(m => m.Id == incomingLimit.Id))
                    {
                        // Update existing one.
                        limitRepo.Update(incomingLimit);
                    }
                    else
                    {
                        // Insert the new one.
                        incomingLimit.PARCanDelete = BasicObject.PARCanDelete.No; // indicates that this limit belongs to upper level hierarchy, thus it can not be deleted here.
                        limitRepo.Create(incomingLimit);
                    }
                }
            }
        }
    }

}

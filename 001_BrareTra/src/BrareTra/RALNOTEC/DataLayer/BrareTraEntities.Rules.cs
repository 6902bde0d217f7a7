using System.Data.Entity;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The stored job rules (tables CustomRule, CustomRuleCondition, CustomRuleAction of
    /// BrareTra.sql), read and written by RuleRepository. Rule, RuleCondition and RuleAction map
    /// one to one to these rows; their parameter slots are not public, so they are named here.
    /// </summary>
    public partial class BrareTraEntities
    {
        public virtual DbSet<Rule> Rules { get; set; }
        public virtual DbSet<RuleCondition> RuleConditions { get; set; }
        public virtual DbSet<RuleAction> RuleActions { get; set; }

        partial void OnRulesModelCreating(DbModelBuilder modelBuilder)
        {
            var rule = modelBuilder.Entity<Rule>().ToTable("CustomRule").HasKey(r => r.CustomRuleId);
            rule.HasMany(r => r.Conditions).WithRequired().HasForeignKey(c => c.CustomRuleId);
            rule.HasMany(r => r.Actions).WithRequired().HasForeignKey(a => a.CustomRuleId);
            rule.Ignore(r => r.IsActive);

            var condition = modelBuilder.Entity<RuleCondition>().ToTable("CustomRuleCondition").HasKey(c => c.CustomRuleConditionId);
            condition.Property(c => c.ForeignId);
            condition.Property(c => c.Parameter1);
            condition.Property(c => c.Parameter2);
            condition.Property(c => c.Parameter3);
            condition.Property(c => c.Parameter4);
            condition.Property(c => c.Parameter5);

            var action = modelBuilder.Entity<RuleAction>().ToTable("CustomRuleAction").HasKey(a => a.CustomRuleActionId);
            action.Property(a => a.Parameter1);
            action.Property(a => a.Parameter2);
            action.Property(a => a.Parameter3);
            action.Property(a => a.Parameter4);
            action.Property(a => a.Parameter5);
            action.Property(a => a.Parameter6);
            action.Property(a => a.Parameter7);
        }
    }
}

/*
 * Holds helpers shared by rule migrators. MapCustomFields turns a newline-separated list of legacy
 * field names into one integer per line, keeping the line order. Each name is first looked up in
 * the field descriptor list chosen by _priority, then that descriptor ID is looked up in
 * _config.Fields. A blank line or an unknown name gives 0, a known name with no entry in
 * _config.Fields gives -1, and otherwise the result is the field's PA7Id. MapPriceProfile opens a
 * price-format query for one object and returns null.
 */
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// A migration type for RENVEDEX rule items.  Supports all common migration functionality available to all rules.
    /// </summary>
    abstract partial class BaseRulesMigrator : BaseMigrator
    {
        /// <summary>
        /// Chooses which descriptor list MapCustomFields searches. A value that matches no case
        /// maps every non-blank name to 0.
        /// </summary>
        protected PA6RulePriority _priority;

        protected BaseRulesMigrator(MigrationConfig config, string tempTableName) : base(config, tempTableName)
        {
        }

        #region Common Methods
        /// <summary>
        /// Dtermines the mapped column numbers based on a list of column names
        /// </summary>
        /// <param name="source">Database connection to the source database</param>
        /// <param name="rawFieldList">List of field names seperated by \n</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected List<int> MapCustomFields(DbConnection source, string rawFieldList)
        {
            var item = new List<int>();
            // A null list produces an empty result.
            var colNames = rawFieldList?.Split('\n');
            if (colNames != null)
            {
                foreach (var colName in colNames)
                {
                    //Don't try for blank names
                    if (string.IsNullOrWhiteSpace(colName))
                    {
                        // Blank entries still add a value so that positions match the input lines.
                        // For example, "A\n\nB" gives three results with 0 in the middle.
                        item.Add(0);
                        continue;
                    }
                    int? columnIndex;

                    switch (_priority)
                    {
                        case PA6RulePriority.PrintJob:
                            // The cast to int? makes FirstOrDefault return null, rather than 0,
                            // when no descriptor has that name.
                            columnIndex = (from rec in _config.GetPrintFieldDescriptor(source) where rec.Name == colName select (int?)rec.ID).FirstOrDefault();
                            break;
                        case PA6RulePriority.FaxJob:
                            columnIndex = (from rec in _config.GetFaxFieldDescriptor(source) where rec.Name == colName select (int?)rec.ID).FirstOrDefault();
                            break;
                        case PA6RulePriority.ScanJob:
                        // Default priority uses the scan job descriptors.
                        case PA6RulePriority.Default:
                            columnIndex = (from rec in _config.GetScanFieldDescriptor(source) where rec.Name == colName select (int?)rec.ID).FirstOrDefault();
                            break;
                        case PA6RulePriority.Control:
                            columnIndex = (from rec in _config.GetControlFieldDescriptor(source) where rec.Name == colName select (int?)rec.ID).FirstOrDefault();
                            break;
                        default:
                            columnIndex = null;
                            break;
                    }

                    //If not found continue
                    if (columnIndex == null)
                    {
                        item.Add(0);
                        continue;
                    }

                    //Determine the custom field index
                    var colMatches = from field in _config.Fields where field.ID == columnIndex select field;
                    if (colMatches.Any())
                    {
                        // Example: if "Cost" has descriptor ID 4 and the _config.Fields entry with
                        // ID 4 has PA7Id 12, this line adds 12.
                        item.Add(colMatches.First().PA7Id);
                    }
                    else
                        item.Add(-1);
                }
            }
            return item;
        }

        /// <summary>
        /// Migrates a price profile for the given ID
        /// </summary>
        /// <param name="objectId">The ID of the object to migrate</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected PriceProfile MapPriceProfile(int objectId)
        {
            using (var source = _config.SourceProviderConnectionSettings.Value.GetConnection(_config.SourceConnectionSettings.Value))
            using (var cmd = source.CreateCommand())
            {

                // Only formats already in effect are selected, and sorting by DateEffective
                // descending puts the most recent one first.
                cmd.CommandText = "SELECT * FROM PAPriceFormat WHERE RaterID = @RaterID AND ObjectID = @ObjectID AND DateEffective <= @Date ORDER BY DateEffective DESC";
                cmd.AddParameter("ObjectID", objectId);
                cmd.AddParameter("Date", DateTime.Now);
                source.Open();
                using (var reader = cmd.ExecuteReader())
                {
                    // The reader is opened but no rows are read, and the method returns null.
                    return null;
                }
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillPriceProfile(PriceProfile priceProfile, int objectId)
        {
        }
    }
}

    using System.Text;
    using BrareTra.RALNOTEC.Models;

    namespace BrareTra.RALNOTEC.JobQueryBuilder
    {
        /// <summary>
        /// Represents the join query component for a job custom field.
        /// </summary>
        internal class CustomFieldJobJoin : IJoin
        {
            private static CustomFieldJobJoin Instance;
            /// <summary>
            /// The custom field id.
            /// <example><![CDATA[42]]></example>
            /// </summary>
            public int CustomFieldId { get; private set; }

            /// <summary>
            /// Template for producing the join statement.
            /// <example><![CDATA[LEFT JOIN [PAC].[JobCustomField] [cf{0}] ON [cf{0}].[JobID] = [PAC].[Job].[JobID] AND [cf{0}].[FieldID] = { 1 } ]]></example>
            /// </summary>
            private readonly string Template;

            /// <summary>
            /// The corresponding table (this will always be table Job).
            /// </summary>
            public Table Table { get; private set; }

            /// <summary>
            /// Create a new custom field job join.
            /// </summary>
            /// <param name="table">The table that this join is for. This should always be table Job.</param>
            public CustomFieldJobJoin(Table table)
            {
                Table = table;
            }

            /// <summary>
            /// Returns the join SQL for the desired custom field
            /// </summary>
            /// <returns>Query string that will join the PAC.JobCustomField to PAC.Job</returns>
            public StringBuilder GetJoin()
            {
                // Returns an empty builder when the table has no job columns, so a caller can
                // append the result without adding a stray join.
                if (Table.JobColumns.Count > 0)
                {
                    // {0} is the field id, used in the table alias so that each custom field gets
                    // its own join alias. For example, id 42 gives [cf42]. {1} is filled with a
                    // literal "?" placeholder rather than the id.
                    return new StringBuilder(string.Format(Template, 
                        this.CustomFieldId, 
                        $"?"
                        ));
                }
                return new StringBuilder("");
            }
        }
    }

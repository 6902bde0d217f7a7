/*
 * Stores logical printers, each identified by a logical key and tied to a UNC share name, in SQL
 * Server through the base repository's data context. Create rejects an existing key via Exists and
 * then calls a create procedure. Update sends the printer fields plus two table-valued parameters
 * built from the printer's Keys collection. Lookups by id, key and share delegate to the inherited
 * First. Delete and DeleteShare remove records with a procedure call and an inline DELETE.
 */
namespace BrareTra.RALNOTEC.DataLayer
{
	using Models;

	using System.Data.SqlClient;
	using System.Data;
	using System.Linq;
	using System;

	internal class LogicalPrinterRepository : BaseRepository<LogicalPrinter>, ILogicalPrinterRepository
	{
        /// <summary>
        /// Exists runs first, so a key that is already present throws InvalidOperationException and
        /// no procedure is called.
        /// </summary>
        public void Create(LogicalPrinter toCreate)
        {
            if (Exists(toCreate.LogicalKey))
                throw new InvalidOperationException("Logical key must be unique");

            // LogicalKey, LogicalName, UNCName and Description must be non-null, since each Length
            // sets the varchar parameter size; a 7-character key, for example, gives Size 7.
            var p_LogicalKey = new SqlParameter
                {
                    ParameterName = "LogicalKey",
                    SqlDbType = System.Data.SqlDbType.VarChar,
                    Value = toCreate.LogicalKey,
                    Size = toCreate.LogicalKey.Length
                };

            var p_LogicalName = new SqlParameter
                {
                    ParameterName = "LogicalName",
                    SqlDbType = System.Data.SqlDbType.VarChar,
                    Value = toCreate.LogicalName,
                    Size = toCreate.LogicalName.Length
                };

            var p_UNCName = new SqlParameter
                {
                    ParameterName = "UNCName",
                    SqlDbType = System.Data.SqlDbType.VarChar,
                    Value = toCreate.UNCName,
                    Size = toCreate.UNCName.Length
                };

            var p_Description = new SqlParameter
                {
                    ParameterName = "Description",
                    SqlDbType = System.Data.SqlDbType.VarChar,
                    Value = toCreate.Description,
                    Size = toCreate.Description.Length
                };

            var p_ColorCostPerPage = new SqlParameter
                {
                    ParameterName = "ColorCostPerPage",
                    SqlDbType = System.Data.SqlDbType.Decimal,
                    Value = toCreate.ColorCostPerPage
                };

            var p_MonoCostPerPage = new SqlParameter
                {
                    ParameterName = "MonoCostPerPage",
                    SqlDbType = System.Data.SqlDbType.Decimal,
                    Value = toCreate.MonoCostPerPage
                };

            // Arguments are positional, so the placeholder order must follow LogicalPrinter_C's
            // parameter list.
            DataContext.Database.ExecuteSqlCommand("EXEC [dbo].[LogicalPrinter_C] @LogicalKey, @LogicalName, @UNCName, @Description, @ColorCostPerPage, @MonoCostPerPage", p_LogicalKey, p_LogicalName, p_UNCName, p_Description, p_ColorCostPerPage, p_MonoCostPerPage);
        }
        
        /// <summary>
        /// Keys must be non-null, because Select is called on it and throws ArgumentNullException
        /// otherwise; the four string fields need the same non-null values as in Create.
        /// </summary>
        public void Update(LogicalPrinter toUpdate)
        {
            // These one-column tables become table-valued parameters, so their column names and
            // types must match the server table types named in p_Devices and p_Status.
            var DeviceTable = new System.Data.DataTable();
            DeviceTable.Columns.Add("DeviceId", typeof(int));

            var StatusTable = new System.Data.DataTable();
            StatusTable.Columns.Add("Status", typeof(string));

            // Each key adds one row to both tables in Keys order. Keys [{DeviceId 4, Status "A"},
            // {DeviceId 9, Status "B"}] gives device rows 4, 9 and status rows "A", "B". With no
            // keys, both tables stay empty but are still sent.
            if(toUpdate.Keys.Select(s=>s.DeviceId).Any())
                toUpdate.Keys.Select(s => s.DeviceId).ToList().ForEach(k => DeviceTable.Rows.Add(k));

            if(toUpdate.Keys.Select(d => d.Status).Any())
                toUpdate.Keys.Select(d => d.Status).ToList().ForEach(k => StatusTable.Rows.Add(k));

            var p_LogicalPrinterId = new SqlParameter
            {
                ParameterName = "LogicalPrinterId",
                SqlDbType = System.Data.SqlDbType.Int,
                Value = toUpdate.LogicalPrinterId
            };

            var p_LogicalKey = new SqlParameter
            {
                ParameterName = "LogicalKey",
                SqlDbType = System.Data.SqlDbType.VarChar,
                Value = toUpdate.LogicalKey,
                Size = toUpdate.LogicalKey.Length
            };

            var p_LogicalName = new SqlParameter
            {
                ParameterName = "LogicalName",
                SqlDbType = System.Data.SqlDbType.VarChar,
                Value = toUpdate.LogicalName,
                Size = toUpdate.LogicalName.Length
            };

            var p_UNCName = new SqlParameter
            {
                ParameterName = "UNCName",
                SqlDbType = System.Data.SqlDbType.VarChar,
                Value = toUpdate.UNCName,
                Size = toUpdate.UNCName.Length
            };

            var p_Description = new SqlParameter
            {
                ParameterName = "Description",
                SqlDbType = System.Data.SqlDbType.VarChar,
                Value = toUpdate.Description,
                Size = toUpdate.Description.Length
            };

            var p_ColorCostPerPage = new SqlParameter
            {
                ParameterName = "ColorCostPerPage",
                SqlDbType = System.Data.SqlDbType.Decimal,
                Value = toUpdate.ColorCostPerPage
            };

            var p_MonoCostPerPage = new SqlParameter
            {
                ParameterName = "MonoCostPerPage",
                SqlDbType = System.Data.SqlDbType.Decimal,
                Value = toUpdate.MonoCostPerPage
            };

            // SqlDbType.Structured together with TypeName sends DeviceTable as a table-valued
            // parameter of the server table type dbo.IntTable.
            var p_Devices = new SqlParameter
            {
                ParameterName = "Devices",                
                Value = DeviceTable,
                SqlDbType = SqlDbType.Structured,                
                TypeName = "dbo.IntTable"
            };

            var p_Status = new SqlParameter
            {
                ParameterName = "Status",
                Value = StatusTable,
                SqlDbType = SqlDbType.Structured,
                TypeName = "dbo.VarChar_50_Table"
            };

            // There are nine positional arguments, with the two table parameters last, matching
            // LogicalPrinter_U's parameter order.
            DataContext.Database.ExecuteSqlCommand("EXEC [dbo].[LogicalPrinter_U] @LogicalPrinterId, @LogicalKey, @LogicalName, @UNCName, @Description, @ColorCostPerPage, @MonoCostPerPage, @Devices, @Status", p_LogicalPrinterId, p_LogicalKey, p_LogicalName, p_UNCName, p_Description, p_ColorCostPerPage, p_MonoCostPerPage, p_Devices, p_Status);
        }

        /// <summary>
        /// Returns true when First finds a printer whose LogicalKey equals the argument, that is,
        /// when First returns non-null.
        /// </summary>
        public bool Exists(string logicalKey)
        {
            return First(p => p.LogicalKey == logicalKey) != null;
        }        

		public LogicalPrinter GetById(int logicalPrinterId)
        {
			return First(w => w.LogicalPrinterId == logicalPrinterId);
        }
        
        public LogicalPrinter GetByKey(string printerKey)
        {
            return First(w => w.LogicalKey == printerKey);
        }
        
		/// <summary>
		/// Matches UNCName exactly against shareName and returns whatever First yields when no
		/// printer has that share.
		/// </summary>
		public LogicalPrinter GetByShare(string shareName)
		{
		    return First(w => w.UNCName == shareName);
		}
		
		/// <summary>
		/// SqlQuery turns {0} into a parameter but runs lazily, so FirstOrDefault is what makes
		/// LogicalPrinter_D execute; its result is discarded.
		/// </summary>
		public void Delete(int id)
		{
			DataContext.Database.SqlQuery<LogicalPrinter>("exec LogicalPrinter_D {0}", id).FirstOrDefault();
		}
		
		/// <summary>
		/// Both conditions must match, so the same share name under another printer's id stays in
		/// Shares.
		/// </summary>
		public void DeleteShare(int logicalPrinterId, string shareName)
		{
			DataContext.Database.ExecuteSqlCommand("DELETE FROM Shares WHERE UNCName = @ShareName AND LogicalPrinterId = @LogicalPrinterId", new SqlParameter("ShareName", shareName), new SqlParameter("LogicalPrinterId", logicalPrinterId));
		}
	}

}

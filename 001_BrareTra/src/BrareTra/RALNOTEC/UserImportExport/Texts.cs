/*
 * Holds the fixed English texts the user importers write to their task log, their result summary
 * and their row errors. Names ending in F, and texts with numbered placeholders, are format
 * strings, so callers must pass as many arguments as the highest placeholder needs. The
 * placeholders' order is part of each text's contract: changing a text's placeholders means
 * changing every call that formats it. The remaining texts are plain messages used as they stand.
 */
namespace BrareTra.RALNOTEC.UserImportExport
{
	/// <summary>
	/// Messages of the user importers (task log, results and row errors).
	/// </summary>
	internal static class Texts
	{
		/// <summary>
		/// {0} is the reason the import stopped.
		/// </summary>
		internal const string AbortBecauseOfIssueF = "The import was stopped: {0}";
		internal const string Commentary_CreatedUser = "Read user {0}.";
		internal const string ErrorProcessingDetails = "The row could not be read.";
		internal const string NetworkNameRequired = "A network name is required.";
		internal const string ProcessingBase_ErrorParsingGuidValue = "Error reading the id value: {0}";
		internal const string Processing_CheckForExistingUser = "Checking for an existing user {0}.";
		internal const string Processing_CompletedImportingSummaryF = "Import completed. {0}";
		internal const string Processing_CompletedTask_DetailedF = "Task completed. {0}";
		internal const string Processing_CompletedProcessing = "Completed processing {0}.";
		/// <summary>
		/// The placeholders are out of order in the text: argument {0} is the file and {1} is the
		/// line, although the line is printed first.
		/// </summary>
		internal const string Processing_IgnoringLineInFileInvalidContentFormat = "Ignored line {1} in file {0}: invalid content.";
		internal const string Processing_IgnoringRowEmptyNetworkName = "Ignoring a row of {0} columns: no network name.";
		internal const string Processing_IgnoringRowInvalidContentFormat = "Ignoring a row of {0} columns: invalid content.";
		/// <summary>
		/// Takes two arguments: the row's column count, then the reason.
		/// </summary>
		internal const string Processing_IgnoringRowWithBadContents = "Ignoring a row of {0} columns: {1}";
		internal const string Processing_LookingForFileForTask = "Looking for the files of the task.";
		internal const string Processing_MergingWithExistingUser = "Merging user {0}.";
		internal const string Processing_NoDataForFile = "The file holds no data.";
		internal const string Processing_ProcessingDetailsHeader = "Processing details:";
		internal const string Processing_ProcessingMessagesFileHeader = "Processing messages:";
		internal const string Processing_ProcssingDetail_FilesProcessed = "Files processed: {0}";
		internal const string Processing_ProcssingDetail_PotententialUsers = "Potential users: {0}";
		internal const string Processing_ProcssingDetail_TotalChangedUsers = "Changed users: {0}";
		internal const string Processing_ProcssingDetail_TotalErrors = "Errors: {0}";
		internal const string Processing_ProcssingDetail_TotalLoadedUsers = "Loaded users: {0}";
		internal const string Processing_ProcssingDetail_TotalNewUsers = "New users: {0}";
		internal const string Processing_ProcssingDetail_TotalSkippedUsers = "Skipped users: {0}";
		internal const string Processing_ReadLinesForFile = "Read {0} lines from {1}.";
		/// <summary>
		/// Takes three arguments: the column count, the source the row came from, then the row's
		/// content.
		/// </summary>
		internal const string Processing_ReadingLineFromFile = "Reading a row of {0} columns from {1}: {2}";
		/// <summary>
		/// {0} is the network name as read and {1} is the name after scrubbing.
		/// </summary>
		internal const string Processing_ScrubbingName = "Network name {0} scrubbed to {1}.";
		/// <summary>
		/// {0} names the user and {1} the item that is reset.
		/// </summary>
		internal const string Processing_UserSetForReset = "User {0}: {1} is reset.";
		internal const string SecurityProfileDataIsNull = "The security profile is missing.";
		internal const string TaskLoggerIsNull = "The task logger is missing.";
		internal const string UserProfileDataToUsingIsNull = "The user profile is missing.";
		internal const string UserToActOnIsNull = "The user to update is missing.";
		internal const string UserToActOnNetworkNameIsNull = "The user to update has no network name.";
		internal const string UserToMusingIsNull = "The imported user is missing.";
		/// <summary>
		/// Names the literal value _alluser_, which an imported row may not use as its network
		/// name.
		/// </summary>
		internal const string _alluser__NetworkNameNotAllowed = "The network name _alluser_ is not allowed.";
		/// <summary>
		/// Takes four counts in a fixed order: files, new users, changed users, errors.
		/// </summary>
		internal const string ImportSummaryF = "Files: {0}, new users: {1}, changed users: {2}, errors: {3}.";
	}
}

/*
 * Copies a file or an open stream into a destination folder, either replacing the target file or
 * appending to it. CopyFileAsync opens the source and hands the stream to CopyStreamAsync, which
 * does the writing, and MoveFileAsync simply forwards to CopyFileAsync. Failures are returned
 * inside result objects instead of being thrown.
 */
namespace BrareTra.RALNOTEC.ImportExport
{
    using BrareTra.RALNOTEC.Models;
    using System;
    using System.IO;
    using System.Threading.Tasks;

    public static class AsyncFileCopier
    {
        public static async Task<FileCopyResult> CopyFileAsync(string sourceFile, string destinationDirectory, string destinationFileName = null, bool appendFile = false)
        {
            try
            {
                FileInfo fileSource = new FileInfo(sourceFile);
                string destinationFileName2 = destinationFileName;
                // A null, empty or blank name falls back to the source file's own name, so
                // "C:\in\a.txt" is written as "a.txt" in the destination folder.
                if (string.IsNullOrWhiteSpace(destinationFileName2))
                {
                    destinationFileName2 = fileSource.Name;
                }
                using (FileStream sourceStream = fileSource.OpenRead())
                {
                    // A copy failure inside CopyStreamAsync does not reach the catch below; it
                    // comes back as an error in Result, with Exception left unset.
                    return new FileCopyResult { Result = await CopyStreamAsync(sourceStream, destinationDirectory, destinationFileName2, appendFile).ConfigureAwait(continueOnCapturedContext: false) };
                }
            }
            catch (Exception exception)
            {
                // Reached when the source cannot be opened; DestinationFileName holds the argument
                // as passed, which may be null, not the derived name.
                return new FileCopyResult
                {
                    Exception = exception,
                    DestinationDirectory = destinationDirectory,
                    DestinationFileName = destinationFileName
                };
            }
        }

        public static async Task<ValidateResult> CopyStreamAsync(Stream sourceStream, string destinationDirectory, string destinationFileName, bool appendFile = false)
        {
            try
            {
                // Creates any missing folders in the path and does nothing if the folder already
                // exists.
                Directory.CreateDirectory(destinationDirectory);
                string destinationForFile = Path.Combine(destinationDirectory, destinationFileName);
                // Append adds to the end of an existing file, while Create truncates it;
                // FileShare.Read lets other readers open the file during the write.
                using (FileStream destinationStream = (appendFile ? System.IO.File.Open(destinationForFile, FileMode.Append, FileAccess.Write, FileShare.Read) : System.IO.File.Open(destinationForFile, FileMode.Create, FileAccess.Write, FileShare.Read)))
                {
                    // Rewinds so the whole stream is copied even if it was read before; a stream
                    // that cannot seek throws here and ends in the error result.
                    sourceStream.Seek(0L, SeekOrigin.Begin);
                    await sourceStream.CopyToAsync(destinationStream).ConfigureAwait(continueOnCapturedContext: false);
                }
                return new ValidateResult();
            }
            catch (Exception exception)
            {
                return new ValidateResult
                {
                    ErrorMessage = new ValidateErrorMessage("1A19", exception)
                };
            }
        }

        public static async Task<FileCopyResult> MoveFileAsync(string sourceFile, string destinationDirectory)
        {
            // Passes no name and no append flag, so the source name is used and an existing target
            // is replaced.
            return await CopyFileAsync(sourceFile, destinationDirectory).ConfigureAwait(continueOnCapturedContext: false);
        }
    }

}

using System;
using System.IO;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ImportExport
{
    public static class AsyncFileCopier
    {
        /// <summary>
        ///     Copies a file asynchronously.
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="destinationDirectory"></param>
        /// <param name="destinationFileName">Can include just a filename, or a relative path (be sure to include the filename)</param>
        /// <returns></returns>
        public static async Task<FileCopyResult> CopyFileAsync(string sourceFile, string destinationDirectory, string destinationFileName = null, bool appendFile = false)
        {
            FileCopyResult result = new FileCopyResult();
            try
            {
                string destinationFile;

                // A name that is blank or matches the source name case-insensitively falls back to
                // the source file name, so the copy keeps its original name.
                if (!string.IsNullOrWhiteSpace(destinationFileName) //are we told specifically what to write/name the file?
                    && !string.Equals(destinationFileName, Path.GetFileName(sourceFile), StringComparison.OrdinalIgnoreCase)) //and is it different?
                {
                    //yes, so roll the dice
                    destinationFile = Path.Combine(destinationDirectory, destinationFileName);
                }
                else //no name specified, or it's the same name as what we already have
                {
                    //put it in the destination directory
                    destinationFile = Path.Combine(destinationDirectory, Path.GetFileName(sourceFile));
                }

                // The name may carry a relative path, so the real parent folder can sit below
                // destinationDirectory and is created before writing.
                string parentDir = Path.GetDirectoryName(destinationFile);

                if (!Directory.Exists(parentDir)) Directory.CreateDirectory(parentDir);

                using (FileStream sourceStream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read))
                {
                    // Only the folder and bare file name are passed on, so the combined path is
                    // split again here.
                    ValidateResult copyResult = await CopyStreamAsync(sourceStream, parentDir, Path.GetFileName(destinationFile), appendFile).ConfigureAwait(false);
                    result.Merge(copyResult);
                }
            }
            catch (Exception ex)
            {
                result.AddError(ex.Message);
            }

            return result;
        }

        public static async Task<ValidateResult> CopyStreamAsync(Stream sourceStream, string destinationDirectory, string destinationFileName, bool appendFile = false)
        {
            ValidateResult result = new ValidateResult();

            try
            {
                string destinationFile = null;

                //put it in the destination directory
                destinationFile = Path.Combine(destinationDirectory, destinationFileName);

                // Append adds to an existing file while Create truncates it; FileShare.None keeps
                // other writers out until the copy ends.
                using (FileStream destinationStream = new FileStream(destinationFile,appendFile ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.None, bufferSize: 4096 * 4, useAsync: true))
                {
                    // The source is rewound first so a stream that was already read is copied from
                    // its start; this needs a seekable stream.
                    sourceStream.Seek(0, SeekOrigin.Begin);
                    await sourceStream.CopyToAsync(destinationStream).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                // Success is left false on failure, so callers see the error list without an
                // exception.
                result.AddError(ex.Message);
            }

            return result;
        }

        /// <summary>
        ///     Moves a file asynchronously.
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="destinationDirectory"></param>
        /// <returns></returns>
        public static async Task<FileCopyResult> MoveFileAsync(string sourceFile, string destinationDirectory)
        {
            // The source is deleted only after a successful copy, so a failed copy never loses the
            // file.
            FileCopyResult result = await CopyFileAsync(sourceFile, destinationDirectory).ConfigureAwait(false);
            if (result.Success)
            {
                try
                {
                    File.Delete(sourceFile);
                }
                catch (Exception exDelete)
                {
                    // A failed delete is reported as an error of the move; the copy stays.
                    result.AddError(exDelete.Message);
                }
            }
            return result;
        }
    }
}

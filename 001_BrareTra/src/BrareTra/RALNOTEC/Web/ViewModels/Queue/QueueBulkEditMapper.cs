/*
 * Copies the settings of a bulk edit form onto one stored queue in place. A single method reads
 * each value from the view model and assigns it to the matching queue property. A few nullable
 * values fall back to what the queue already holds, and the rest replace it outright. Nothing is
 * read back or saved here, so the caller decides what happens to the changed queue.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    public class QueueBulkEditMapper
    {
        /// <summary>
        /// Copies the bulk-edited settings onto the queue; a nullable value left blank in the form
        /// keeps the stored one, while other values overwrite it. Always returns true.
        /// </summary>
        public bool MapToDomain(BrareTra.RALNOTEC.Models.Queue queue, BulkEditViewModel viewModel)
        {
           
            
                // Plain assignments like this one take the form's value as posted, so an empty or
                // default value replaces the stored setting.
                queue.SendAlertEmails = viewModel.SendAlertEmails;
            

            
                queue.EmailAddress = viewModel.EmailAddress;
            

            
                queue.ManagementClassification = viewModel.ManagementClassification;
            

            
                queue.EmailName = viewModel.EmailName;
            

            
                queue.CLRCode = viewModel.CLRCode;
            

            
                queue.MessageTail = viewModel.MessageTail;
            

            
                queue.DateFormatInSeprator = viewModel.DateFormatInSeprator;
            

            
                queue.DateOutSeprator = viewModel.DateOutSeprator;
            

            
                // MinLines and MaxLines are copied independently, and this method does not compare
                // them; the same holds for the character limits below.
                queue.MinLines = viewModel.MinLines;
            

            
                queue.MaxLines = viewModel.MaxLines;
            

            

            
                queue.MinChars = viewModel.MinChars;
            

            
                queue.MaxChars = viewModel.MaxChars;
            

            

            
                queue.MinCharsPerLine = viewModel.MinCharsPerLine;
            
                queue.MaxCharsPerLine = viewModel.MaxCharsPerLine;


            
                queue.PTCalRatio = viewModel.PTCalRatio;
            

            
                queue.PTCalOffset = viewModel.PTCalOffset;
            
            
                // Nullable form values left blank keep the stored setting rather than resetting it.
                queue.UseUULines = viewModel.UseUULines ?? queue.UseUULines;
            
                // Only null keeps the old value: with 5 stored, a posted null leaves 5, while a
                // posted 0 stores 0.
                queue.UULinePageY = viewModel.UULinePageY ?? queue.UULinePageY;
            
                queue.UULinePagePromptX = viewModel.UULinePagePromptX ?? queue.UULinePagePromptX;
            
                queue.UULinePagePromptWidth = viewModel.UULinePagePromptWidth ?? queue.UULinePagePromptWidth;

            
                // These three flags have no ?? fallback, so the posted value replaces the stored
                // one in every case.
                queue.IsOfflineMfpProcessingEnabled = viewModel.IsOfflineMfpProcessingEnabled;
                queue.IsLocalActivityEnabled = viewModel.IsLocalActivityEnabled;
                queue.IsLocalAuthenticationEnabled = viewModel.IsLocalAuthenticationEnabled;

            
                queue.CostCenterCode = viewModel.CostCenterCode;
            

           

            
                queue.BarcodeRegex = viewModel.BarcodeRegex;
            
                queue.BarcodeAverageCharacterWidth = viewModel.BarcodeAverageCharacterWidth;
            
                queue.BarcodeTextOrientationProcessing = viewModel.BarcodeTextOrientationProcessing;
            
            return true;
        }
    }
}

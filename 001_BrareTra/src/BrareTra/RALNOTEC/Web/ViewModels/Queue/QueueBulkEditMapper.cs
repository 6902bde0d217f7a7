using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    public class QueueBulkEditMapper
    {
        /// <summary>
        /// Copies every bulk-edited setting onto the queue unconditionally, so any value left blank
        /// in the form overwrites the stored one. Always returns true.
        /// </summary>
        public bool MapToDomain(BrareTra.RALNOTEC.Models.Queue queue, BulkEditViewModel viewModel)
        {
           
            
                queue.SendAlertEmails = viewModel.SendAlertEmails;
            

            
                queue.EmailAddress = viewModel.EmailAddress;
            

            
                queue.ManagementClassification = viewModel.ManagementClassification;
            

            
                queue.EmailName = viewModel.EmailName;
            

            
                queue.CLRCode = viewModel.CLRCode;
            

            
                queue.MessageTail = viewModel.MessageTail;
            

            
                queue.DateFormatInSeprator = viewModel.DateFormatInSeprator;
            

            
                queue.DateOutSeprator = viewModel.DateOutSeprator;
            

            
                queue.MinLines = viewModel.MinLines;
            

            
                queue.MaxLines = viewModel.MaxLines;
            

            

            
                queue.MinChars = viewModel.MinChars;
            

            
                queue.MaxChars = viewModel.MaxChars;
            

            

            
                queue.MinCharsPerLine = viewModel.MinCharsPerLine;
            
                queue.MaxCharsPerLine = viewModel.MaxCharsPerLine;


            
                queue.PTCalRatio = viewModel.PTCalRatio;
            

            
                queue.PTCalOffset = viewModel.PTCalOffset;
            
            
                // Nullable form values fall back to false or zero, so clearing a field resets the
                // stored setting rather than keeping it.
                queue.UseUULines = viewModel.UseUULines ?? false;
            
                queue.UULinePageY = viewModel.UULinePageY ?? 0;
            
                queue.UULinePagePromptX = viewModel.UULinePagePromptX ?? 0;
            
                queue.UULinePagePromptWidth = viewModel.UULinePagePromptWidth ?? 0;

            
                // These three flags are copied as posted, with no null handling, unlike the fields
                // above.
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

/*
 * Exposes a Base64-to-image conversion as a custom function for Telerik Reporting expressions.
 */
using System;
using Telerik.Reporting.Expressions;

namespace BrareTra.RALNOTEC.Reporting.Infrastructure
{
    internal static class EmbeddedFunctions
    {
        [Function(Category = "Custom Functions", Namespace = "RenmeDex", Description = "Convert base64 string to image")]
        public static System.Drawing.Image ImageFromBase64(string source)
        {
            // Null or empty text yields no image. Invalid Base64 throws FormatException, which is
            // not caught here.
            if (string.IsNullOrEmpty(source))
            {
                return null;
            }

            byte[] imageBytes = Convert.FromBase64String(source);
            // The stream must stay open for the lifetime of the image
            var ms = new System.IO.MemoryStream(imageBytes, 0, imageBytes.Length);
            // Convert byte[] to Image
            System.Drawing.Image image = System.Drawing.Image.FromStream(ms, true);
            return image;
        }
    }
}

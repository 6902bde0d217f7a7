using System;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Image helpers used to shrink uploaded images and embed them as PNG data URIs.
    /// </summary>
    internal static class ImageUtilities
    {
        /// <summary>
        /// Resizes the specified image data to the desired aspect ratio.
        /// </summary>
        /// <param name="imageData">The image data.</param>
        /// <param name="desiredSize">Desired size of the image.</param>
        public static byte[] ResizeWithAspectRatio(this byte[] imageData, Size desiredSize)
        {
            // The source stream must stay open for the whole life of the Image, which is why the
            // using blocks are nested in this order.
            using (MemoryStream memoryStream = new MemoryStream(imageData))
            using (Image image = Image.FromStream(memoryStream))
            using (Image resizedImage = image.ResizeWithAspectRatio(desiredSize))
            using (MemoryStream resultStream = new MemoryStream())
            {
                // The output is always PNG, whatever the input format, which matches the MIME type
                // used by ToBase64ImageData.
                resizedImage.Save(resultStream, ImageFormat.Png);
                return resultStream.ToArray();
            }
        }

        /// <summary>
        /// Resizes the with aspect ratio.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="desiredSize">Size of the desired.</param>
        public static Image ResizeWithAspectRatio(this Image image, Size desiredSize)
        {
            // The smaller scale factor is used so that both sides fit. For example, 400x200 into
            // 100x100 gives 0.25 and a result of 100x50.
            double aspectRatio = Math.Min(desiredSize.Width / (double)image.Width, desiredSize.Height / (double)image.Height);
                // Truncating to int can give a size of 0 for very thin images. The scale can also
                // exceed 1, so smaller images are enlarged.
                Size size = new Size(
                    (int)(image.Width * aspectRatio),
                    (int)(image.Height * aspectRatio));

            return new Bitmap(image, size);
        }

        /// <summary>
        /// Gets the base64 image data.
        /// </summary>
        /// <param name="source">The source.</param>
        public static string ToBase64ImageData(this byte[] source)
        {
            // The prefix always says PNG, so the bytes passed in should be PNG, such as the output
            // of ResizeWithAspectRatio.
            string base64Data = Convert.ToBase64String(source);
            return $"data:image/png;base64,{base64Data}";
        }
    }
}

/*
 * Resizes images to fit inside a target size while keeping their proportions, checks whether an
 * image's proportions are close to a target's, and turns raw image bytes into a data URI string.
 * The byte-array resize decodes the bytes, passes the decoded image to the Image overload, and
 * re-encodes the result in the source's own format. The aspect comparison uses the private
 * relative-tolerance helper.
 */
using System;
using System.Linq;
using System.Drawing;
using System.IO;

namespace BrareTra.RALNOTEC.Common
{
    internal static class ImageUtilities
    {
        #region IMAGE RESIZING
        /// <summary>
        /// Every stream and both images are disposed before returning, so only the copied byte
        /// array reaches the caller and there is nothing left to release.
        /// </summary>
        public static byte[] ResizeWithAspectRatio(this byte[] imageData, Size desiredSize)
        {
            using (MemoryStream instream = new MemoryStream(imageData))
            {
                using (MemoryStream outstream = new MemoryStream())
                {
                    using (Image image = Image.FromStream(instream))
                    {
                        using (Image resized = ResizeWithAspectRatio(image, desiredSize))
                        {
                            // Saving with the source's RawFormat keeps the output in the same
                            // encoding as the input.
                            resized.Save(outstream, image.RawFormat);
                            return outstream.ToArray();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new Bitmap that the caller owns and must dispose.
        /// </summary>
        public static Image ResizeWithAspectRatio(this Image image, Size desiredSize)
        {
            float imageAspect = (float)image.Width / image.Height;
            float desiredAspect = (float)desiredSize.Width / desiredSize.Height;

            // Try to match the width
            float destinationHeight = desiredSize.Width / imageAspect;
            float destinationWidth = desiredSize.Width;

            // Example: a 400x200 image (aspect 2) into 100x100 (aspect 1) stays on the width
            // branch and gives 100x50, while a 200x400 image (aspect 0.5) takes this branch and
            // gives 50x100, so either way the result fits inside the target box.
            if (imageAspect < desiredAspect)
            {
                // Try to match the height
                destinationHeight = desiredSize.Height;
                destinationWidth = desiredSize.Height * imageAspect;
            }

            // Fractional sizes are truncated, so a computed width of 333.7 becomes a 333-pixel
            // bitmap.
            Bitmap destinationImage = new Bitmap(Convert.ToInt32(Math.Floor(destinationWidth)), Convert.ToInt32(Math.Floor(destinationHeight)));

            using (Graphics graphics = Graphics.FromImage(destinationImage))
            {
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, new Rectangle(0, 0, (int)destinationWidth, (int)destinationHeight));
            }
            return destinationImage;
        }

        /// <summary>
        /// True when the image's width-to-height ratio is within 20% of the target's, measured
        /// relative to the target ratio; for example, 120x100 (1.2) against 100x100 (1.0) gives a
        /// difference of 0.2 and passes. The zero checks run first, so no ratio is computed with a
        /// zero height.
        /// </summary>
        public static bool ImageIsSimilarAspectRatio(this Image image, Size desiredSize)
        {
            return desiredSize.Height > 0 &&
                   image.Height > 0 &&
                   image.Width > 0 &&
                   FloatInRange((float)image.Width / (float)image.Height, (float)desiredSize.Width / desiredSize.Height, 0.2f);
        }

        /// <summary>
        /// Convert a byte array to a base 64 image data value
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string ToBase64ImageData(this byte[] source)
        {
            // Empty input, and any format other than the three matched below, yields null.
            if (source.Length > 0)
            {
                using (var stream = new MemoryStream(source))
                {
                    using (var image = Image.FromStream(stream))
                    {
                        // The format is found by decoding the image and comparing its format GUID
                        // as an upper-case string, but it is the original bytes, not a re-encoded
                        // copy, that get Base64-encoded.
                        switch (image.RawFormat.Guid.ToString().ToUpper())
                        {
                            case "B96B3CAF-0728-11D3-9D7B-0000F81EF32E":
                                return "data:image/png;base64," + Convert.ToBase64String(source);
                            case "B96B3CAE-0728-11D3-9D7B-0000F81EF32E":
                                return "data:image/jpeg;base64," + Convert.ToBase64String(source);
                            case "B96B3CB0-0728-11D3-9D7B-0000F81EF32E":
                                return "data:image/gif;base64," + Convert.ToBase64String(source);
                        }
                    }
                }
            }
            return null;
        }
        #endregion
        #region PRIVATE RESOURCES
        /// <summary>
        /// Divides the difference by expected, so the allowed tolerance grows or shrinks with the
        /// expected value.
        /// </summary>
        private static bool FloatInRange(float value, float expected, float percentage)
        {
            return ((Math.Abs(value - expected) / expected) <= percentage);
        }
        #endregion
    }
}

/*
 * Extension methods decode image bytes, scale an image toward a target Size while keeping its
 * proportions, and format bytes as a data URI. The byte[] overload wraps the bytes in a
 * MemoryStream, decodes them, passes the image to the Image overload and re-encodes the result
 * with ToBytes. The Image overload uses ImageIsSimilarAspectRatio to choose between resizing
 * straight to the target and keeping one target side while deriving the other.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.ComponentModel.Design;
using System.Resources;
using System.IO;


namespace BrareTra.RALNOTEC.Common
{
    internal static partial class HtmlResizing
    {
        /// <summary>
        /// Decodes, resizes and re-encodes the image. The stream is kept open until re-encoding is
        /// done, as the decoded image may still read from it.
        /// </summary>
        public static byte[] ResizeWithAspectRatio(this byte[] imageData, Size desiredSize)
        {
            using (var ms = new MemoryStream(imageData))
            using (var img = System.Drawing.Image.FromStream(ms))
            using (var resized = img.ResizeWithAspectRatio(desiredSize))
            {
                return resized.ToBytes();
            }
        }

        public static Image ResizeWithAspectRatio(this Image image, Size desiredSize)
        {
            // With both target sides zero or negative, the same image instance is returned rather
            // than a resized one.
            if (desiredSize.Width <= 0 && desiredSize.Height <= 0)
                return image;

            // A zero target side, or a close enough ratio, sends the target size straight to
            // Resize. Otherwise the source's longer side decides which target side is kept.
            if ((desiredSize.Width == 0 || desiredSize.Height == 0 )||
                (image.ImageIsSimilarAspectRatio(desiredSize)))
            {
                return image.Resize(desiredSize);
            }
            else
            {
                Size newSize;
                // Landscape sources keep the target width and derive the height; square and
                // portrait sources keep the target height. Example: source 800x400, target
                // 200x200: the ratio test compares 2.0 with 0.25 and fails, so width 200 is kept
                // and the height comes from HeightFromNewWidth.
                if (image.Width > image.Height)
                {
                    int newHeight = image.HeightFromNewWidth(desiredSize.Width);
                    newSize = new Size(desiredSize.Width, newHeight);
                    return image.Resize(newSize);
                }
                else
                {
                    int newWidth = image.WidthFromNewHeight(desiredSize.Height);
                    newSize = new Size(newWidth, desiredSize.Height);
                    return image.Resize(newSize);
                }
            }

        }

        public static bool ImageIsSimilarAspectRatio(this Image image, Size desiredSize)
        {
            // Similar means source height over target height is at most target width over source
            // width, and more than 0.3 below it. Example: 100x100 to 100x100 gives 1.0 and 1.0,
            // and 1.0 > 0.7, so it is similar.
            float imgHeightToDesiredHeight = ((float)image.Height / (float)desiredSize.Height);
            float wideDesiredWidthToImageWidth = ((float)desiredSize.Width / (float)image.Width);
            bool isSimilarAspectRatio = ((imgHeightToDesiredHeight <= wideDesiredWidthToImageWidth) &&
                                (imgHeightToDesiredHeight > (wideDesiredWidthToImageWidth - .3)));
            return isSimilarAspectRatio;
        }

        public static string ToBase64ImageData(this byte[] source)
        {
            // The prefix always says jpg, whatever format the bytes are in.
            return "data:image/jpg;base64," + Convert.ToBase64String(source);
        }

    }
}

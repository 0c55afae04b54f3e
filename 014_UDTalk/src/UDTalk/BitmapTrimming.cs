/*
 * Crops bitmaps to their non-transparent content plus a margin. For the remote area it first cuts
 * the source into four horizontal strips of lineHeight and lays them side by side in one wide
 * image. NormalizedImage picks the path by type and leaves all cropping to Trimming, which scans
 * pixel alpha from each edge inward. Both methods dispose the bitmap they are given, so callers
 * must drop their reference to it and keep the returned bitmap.
 */
using System.Windows;
using System.Windows.Media;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Interop;

namespace UDTalk
{
    public class BitmapTrimming
    {
        public static System.Drawing.Bitmap NormalizedImage(System.Drawing.Bitmap bitmap, int lineHeight, int type)
        {
            // Type 0 takes the strip path; any other value only trims the whole bitmap.
            if (type == 0)
            {
                //リモートエリア

                int w = bitmap.Width * 4;
                int h = lineHeight;
                System.Drawing.Bitmap line = new System.Drawing.Bitmap(w, h);
                Graphics graphic = Graphics.FromImage(line);

                int position = 0;
                int drawPos = 0;
                for (int i = 0; i < 4; i++)
                {
                    // Strip i starts at row i*lineHeight, so lineHeight 30 gives strips at rows 0,
                    // 30, 60 and 90; the source must be at least 4*lineHeight tall or Clone
                    // throws.
                    System.Drawing.Rectangle cropArea = new System.Drawing.Rectangle(0, position, bitmap.Width, lineHeight);
                    var bmp = bitmap.Clone(cropArea, bitmap.PixelFormat);
                    // Trimming disposes the clone and returns a cropped copy, whose width then
                    // decides where the next strip is drawn, so the strips pack left to right with
                    // no gaps.
                    bmp = BitmapTrimming.Trimming(bmp, 10);

                    graphic.DrawImage(bmp, drawPos, 0);
                    drawPos = drawPos + bmp.Width;
                    position = position + lineHeight;
                }
                graphic.Dispose();
                bitmap.Dispose();
                // The combined line is trimmed again to drop the unused width and any rows that no
                // strip reached.
                return BitmapTrimming.Trimming(line, 10);
            }
            else
            {
                //ドロップエリア
                return BitmapTrimming.Trimming(bitmap, 10);
            }
        }

        /// <summary>
        /// トリミング
        /// </summary>
        /// <returns></returns>
        public static System.Drawing.Bitmap Trimming(System.Drawing.Bitmap bitmap, int margin)
        {
            int widthNumber = bitmap.Width;
            int heightNumber = bitmap.Height;

            int minHeigth = 0;
            int minWidth = 0;
            // If the scans find no pixel with nonzero alpha, these defaults stay, and a fully
            // transparent image comes back at its full size.
            int maxWidth = widthNumber;
            int maxHeight = heightNumber;

            // Finds the first row from the top holding a pixel with nonzero alpha; setting i to
            // heightNumber makes the outer loop end after the inner break.
            for (int i = 0; i < heightNumber; i++)
            {
                for (int j = 0; j < widthNumber; j++)
                {
                    System.Drawing.Color pixcelColor = bitmap.GetPixel(j, i);
                    if (pixcelColor.A != 0)
                    {
                        minHeigth = i;
                        i = heightNumber;
                        break;
                    }
                }
            }

            // Finds the last such row from the bottom; setting i to 0 lets the decrement take it
            // to -1, which ends the loop.
            for (int i = heightNumber - 1; i >= 0; i--)
            {
                for (int j = 0; j < widthNumber; j++)
                {
                    System.Drawing.Color pixcelColor = bitmap.GetPixel(j, i);
                    if (pixcelColor.A != 0)
                    {
                        maxHeight = i;
                        i = 0;
                        break;
                    }
                }
            }

            // The column scans work the same way, testing every row in one column before moving to
            // the next.
            for (int j = 0; j < widthNumber; j++)
            {
                for (int i = 0; i < heightNumber; i++)
                {
                    System.Drawing.Color pixcelColor = bitmap.GetPixel(j, i);
                    if (pixcelColor.A != 0)
                    {
                        minWidth = j;
                        j = widthNumber;
                        break;
                    }
                }
            }
            for (int j = widthNumber - 1; j >= 0; j--)
            {
                for (int i = 0; i < heightNumber; i++)
                {
                    System.Drawing.Color pixcelColor = bitmap.GetPixel(j, i);
                    if (pixcelColor.A != 0)
                    {
                        maxWidth = j;
                        j = 0;
                        break;
                    }
                }
            }

            // The found bounds are inclusive indexes, and maxWidth and maxHeight become the
            // exclusive ends of the crop. For content in columns 20 to 50 with margin 10, the crop
            // starts at x 10 with width 50, so it covers columns 10 to 59.
            minHeigth = minHeigth - margin;
            minWidth = minWidth - margin;
            maxWidth = maxWidth + margin;
            maxHeight = maxHeight + margin;

            // The margin is clamped so the crop rectangle stays inside the bitmap.
            if (minHeigth < 0)
            {
                minHeigth = 0;
            }
            if (minWidth < 0)
            {
                minWidth = 0;
            }

            if (maxWidth > widthNumber)
            {
                maxWidth = widthNumber;
            }
            if (maxHeight > heightNumber)
            {
                maxHeight = heightNumber;
            }

            System.Drawing.Rectangle cropArea = new System.Drawing.Rectangle(minWidth, minHeigth, maxWidth-minWidth, maxHeight-minHeigth);
            var dstBitmap = bitmap.Clone(cropArea, bitmap.PixelFormat);
            // The source is disposed here, so the caller's bitmap can't be used once this returns.
            bitmap.Dispose();
            return dstBitmap;
        }


    }
}

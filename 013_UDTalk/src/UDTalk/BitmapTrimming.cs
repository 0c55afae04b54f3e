/*
 * Crops a bitmap to the smallest rectangle containing every pixel with nonzero alpha. The
 * rectangle is widened by a margin on each side and clamped to the image bounds. The source bitmap
 * is then disposed and the cropped copy returned, so callers must not use the bitmap they passed
 * in.
 */
using System.Drawing;

namespace UDTalk
{
	class BitmapTrimming
	{
		public static Bitmap Trimming(Bitmap bitmap, int margin)
		{
			int width = bitmap.Width;
			int height = bitmap.Height;

			int top = 0;
			int left = 0;
			int right = width;
			int bottom = height;

			// Each of the four scans stops at the first opaque pixel by pushing the outer index
			// past its end. For a fully transparent image, no scan matches, so the bounds keep
			// their full-image defaults and nothing is cropped.
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					Color color = bitmap.GetPixel(x, y);
					if (color.A != 0)
					{
						top = y;
						y = height;
						break;
					}
				}
			}
			for (int y = height - 1; y >= 0; y--)
			{
				for (int x = 0; x < width; x++)
				{
					Color color = bitmap.GetPixel(x, y);
					if (color.A != 0)
					{
						bottom = y + 1;
						y = 0;
						break;
					}
				}
			}
			for (int x = 0; x < width; x++)
			{
				for (int y = 0; y < height; y++)
				{
					Color color = bitmap.GetPixel(x, y);
					if (color.A != 0)
					{
						left = x;
						x = width;
						break;
					}
				}
			}
			for (int x = width - 1; x >= 0; x--)
			{
				for (int y = 0; y < height; y++)
				{
					Color color = bitmap.GetPixel(x, y);
					if (color.A != 0)
					{
						right = x + 1;
						x = 0;
						break;
					}
				}
			}
			// Example: if opaque pixels span x 10 to 19 in a 100-wide image with margin 5, then
			// left 10 becomes 5 and right 20 becomes 25, giving a width of 20.
			top = top - margin;
			left = left - margin;
			right = right + margin;
			bottom = bottom + margin;
			if (top < 0)
			{
				top = 0;
			}
			if (left < 0)
			{
				left = 0;
			}
			if (right > width)
			{
				right = width;
			}
			if (bottom > height)
			{
				bottom = height;
			}
			Rectangle rect = new Rectangle(left, top, right - left, bottom - top);
			Bitmap trimmedImage = (Bitmap)bitmap.Clone(rect, bitmap.PixelFormat);
			bitmap.Dispose();
			return trimmedImage;
		}
	}
}

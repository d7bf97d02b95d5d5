/*
 * Estimates how many rows a page should show from the primary monitor's height. It draws a
 * straight line through two configured points, the row counts set for 768-pixel and 1280-pixel
 * screen heights, and reads the row count for the actual height off that line.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
	public sealed class PageSizeProvider
	{
		private int _rowCountFor768PixelScreenHeight ;
		private int _rowCountFor1280PixelScreenHeight ;

		public int RowCountFor768PixelScreenHeight
		{
			get
			{
				return this._rowCountFor768PixelScreenHeight;
			}
			set
			{
				this._rowCountFor768PixelScreenHeight = value;
			}
		}

		public int RowCountFor1280PixelScreenHeight
		{
			get
			{
				return this._rowCountFor1280PixelScreenHeight;
			}
			set
			{
				this._rowCountFor1280PixelScreenHeight = value;
			}
		}

		public int GetActualPageSize()
		{
			Size primaryMonitorSize = SystemInformation.PrimaryMonitorSize;
			return GetActualPageSize(primaryMonitorSize.Height);
		}

		private int GetActualPageSize(int monitorHeightInPixels)
		{
			int rowCountFor768PixelScreenHeight = this.RowCountFor768PixelScreenHeight;
			int rowCountFor1280PixelScreenHeight = this.RowCountFor1280PixelScreenHeight;
			// The line passes through (768, r768) and (1280, r1280). With 20 and 36 rows, the
			// slope is 0.03125 and the intercept is -4, so a 1024-pixel screen gets 28 rows.
			// Heights outside that range extrapolate along the same line, and the final cast
			// truncates toward zero.
			double slope = (double)(rowCountFor768PixelScreenHeight - rowCountFor1280PixelScreenHeight) / -512.0;
			double intercept = (double)rowCountFor768PixelScreenHeight - slope * 768.0;
			return (int)(slope * (double)monitorHeightInPixels + intercept);
		}

		public PageSizeProvider()
		{
		}
	}
}

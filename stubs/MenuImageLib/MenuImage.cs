// Stand-in for the menu image extender (Chris.Beckett.MenuImageLib), which can't be had here. It
// draws each owner-drawn menu item that it is given: its image out of the ImageList, its text with
// the mnemonic underlined, separators, and the selected and disabled looks.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Chris.Beckett.MenuImageLib
{
	[ProvideProperty("MenuImage", typeof(MenuItem))]
	public class MenuImage : Component, IExtenderProvider
	{
		private const int ImageWidth = 16;
		private const int Margin = 4;
		private ImageList oImageList;
		private Dictionary<MenuItem, string> oImages = new Dictionary<MenuItem, string>();
		private StringFormat oFormat = new StringFormat();

		public MenuImage(IContainer container)
		{
			container.Add(this);
			oFormat.HotkeyPrefix = HotkeyPrefix.Show;
			oFormat.LineAlignment = StringAlignment.Center;
		}

		public ImageList ImageList
		{
			get { return oImageList; }
			set { oImageList = value; }
		}

		public bool CanExtend(object extendee)
		{
			return extendee is MenuItem;
		}

		/// <summary>
		/// Draws the item from now on; strImage is the index of its image in the ImageList, or null.
		/// </summary>
		public void SetMenuImage(MenuItem mnuItem, string strImage)
		{
			if (!oImages.ContainsKey(mnuItem))
			{
				mnuItem.MeasureItem += new MeasureItemEventHandler(this.MenuItem_MeasureItem);
				mnuItem.DrawItem += new DrawItemEventHandler(this.MenuItem_DrawItem);
			}
			oImages[mnuItem] = strImage;
		}

		private void MenuItem_MeasureItem(object sender, MeasureItemEventArgs e)
		{
			MenuItem mnuItem = (MenuItem)sender;
			if (mnuItem.Text == "-")
			{
				e.ItemHeight = 2 * Margin;
				e.ItemWidth = ImageWidth;
				return;
			}
			Font oFont = SystemInformation.MenuFont;
			SizeF oSize = e.Graphics.MeasureString(mnuItem.Text, oFont, PointF.Empty, oFormat);
			e.ItemHeight = Math.Max((int)Math.Ceiling(oSize.Height), ImageWidth) + Margin;
			e.ItemWidth = ImageWidth + 3 * Margin + (int)Math.Ceiling(oSize.Width) + 2 * ImageWidth;
		}

		private void MenuItem_DrawItem(object sender, DrawItemEventArgs e)
		{
			MenuItem mnuItem = (MenuItem)sender;
			Graphics g = e.Graphics;
			Rectangle rcItem = e.Bounds;
			bool bEnabled = mnuItem.Enabled && (e.State & (DrawItemState.Disabled | DrawItemState.Grayed)) == 0;
			bool bSelected = bEnabled && mnuItem.Text != "-" && (e.State & DrawItemState.Selected) != 0;

			g.FillRectangle(bSelected ? SystemBrushes.Highlight : SystemBrushes.Menu, rcItem);
			if (mnuItem.Text == "-")
			{
				int y = rcItem.Top + rcItem.Height / 2;
				g.DrawLine(SystemPens.ControlDark, rcItem.Left + Margin, y, rcItem.Right - Margin, y);
				return;
			}

			string strImage = oImages[mnuItem];
			int iImage;
			if (oImageList != null && strImage != null && Int32.TryParse(strImage, out iImage) && iImage >= 0 && iImage < oImageList.Images.Count)
			{
				Point ptImage = new Point(rcItem.Left + Margin, rcItem.Top + (rcItem.Height - ImageWidth) / 2);
				if (bEnabled)
					g.DrawImage(oImageList.Images[iImage], ptImage);
				else
					ControlPaint.DrawImageDisabled(g, oImageList.Images[iImage], ptImage.X, ptImage.Y, SystemColors.Menu);
			}

			Color clrText = !bEnabled ? SystemColors.GrayText : (bSelected ? SystemColors.HighlightText : SystemColors.MenuText);
			RectangleF rcText = new RectangleF(rcItem.Left + ImageWidth + 2 * Margin, rcItem.Top, rcItem.Width - ImageWidth - 2 * Margin, rcItem.Height);
			using (Brush oBrush = new SolidBrush(clrText))
			{
				g.DrawString(mnuItem.Text, SystemInformation.MenuFont, oBrush, rcText, oFormat);
				// A submenu's arrow
				if (mnuItem.IsParent)
				{
					int x = rcItem.Right - 2 * Margin, y = rcItem.Top + rcItem.Height / 2;
					g.FillPolygon(oBrush, new Point[] { new Point(x - Margin, y - Margin), new Point(x, y), new Point(x - Margin, y + Margin) });
				}
			}
		}
	}
}

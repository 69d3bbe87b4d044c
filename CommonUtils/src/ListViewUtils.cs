using System;
using System.Windows.Forms;

namespace CommonUtils
{
	/// <summary>
	/// Sort images in list view column headers. The images come from the list view's small
	/// image list.
	/// </summary>
	public static class ListViewUtils
	{
		/// <summary>
		/// Gives the list view the image list whose images the headers show.
		/// </summary>
		public static void Initialize(ListView listView, ImageList imageList)
		{
			if (listView.SmallImageList == null)
				listView.SmallImageList = imageList;
		}

		/// <summary>
		/// Removes the image of every column header.
		/// </summary>
		public static void ClearHeaderImages(ListView listView)
		{
			foreach (ColumnHeader column in listView.Columns)
				column.ImageIndex = -1;
		}

		/// <summary>
		/// Shows image imageIndex in the column header.
		/// </summary>
		public static void SetHeaderImage(ColumnHeader column, int imageIndex)
		{
			column.ImageIndex = imageIndex;
		}
	}
}

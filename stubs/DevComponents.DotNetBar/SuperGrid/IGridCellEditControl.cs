// Stand-in for DevComponents DotNetBar SuperGrid's cell editors: the control a column shows each of
// its cells with. SuperGridControl sets the cell, then draws the control in the cell's place and
// passes a click on to the button under the mouse.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.SuperGrid
{
    public interface IGridCellEditControl
    {
        /// <summary>The cell being shown; setting it shows the cell's value.</summary>
        GridCell EditorCell { get; set; }
    }

    /// <summary>Shows a cell as the image of its ImageList whose key is the cell's value.</summary>
    public class GridImageEditControl : PictureBox, IGridCellEditControl
    {
        private GridCell cell;

        public ImageList ImageList { get; set; }

        public ImageSizeMode ImageSizeMode
        {
            get { return SizeMode == PictureBoxSizeMode.CenterImage ? ImageSizeMode.CenterImage : ImageSizeMode.Normal; }
            set { SizeMode = value == ImageSizeMode.Normal ? PictureBoxSizeMode.Normal : PictureBoxSizeMode.CenterImage; }
        }

        public GridCell EditorCell
        {
            get { return cell; }
            set
            {
                cell = value;
                string key = cell?.Value as string;
                Image = ImageList != null && key != null && ImageList.Images.ContainsKey(key) ? ImageList.Images[key] : null;
            }
        }
    }
}

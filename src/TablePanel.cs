/*
 * Draws a square grid of numbered cells from a flat array, shading each cell by its value. Setting
 * Values resizes the panel and repaints it, and OnPaint then walks the array row by row.
 */
using System;
using System.Windows.Forms;

namespace Ultipicture
{
    public class TablePanel:Panel
    {
        private Array myValues;
        private int mySide;
        /// <summary>
        /// Cell pitch in pixels. Setting Stretch alone neither resizes nor repaints; the new pitch
        /// takes effect when Values is next set.
        /// </summary>
        private int myStretch = 22;
        public int Stretch
        {
            get { return myStretch; }
            set { myStretch = value; }
        }
        public Array Values
        {
            get
            {
                return myValues;
            }
            set
            {
                myValues = value;
                if (myValues != null)
                {
                    // The side is the truncated square root, so a 10-element array gives side 3
                    // and only the first 9 values are drawn; the extra pixel in Size fits the last
                    // cell edge, e.g. 3*22+1=67.
                    mySide = (int)Math.Sqrt(myValues.Length);
                    Size = new System.Drawing.Size(mySide * myStretch+1, mySide * myStretch+1);
                }
                Invalidate();
            }
        }

        int padding = 2;
        public TablePanel()
        {
            DoubleBuffered = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if( myValues == null ) return;
            int i,j;
            int l=0;
            for( j=0; j<mySide; j++ )
            {
                for( i=0; i<mySide; i++ )
                {
                    // A value of 100 gives RGB 155,155,255, so higher values are shaded a deeper
                    // blue.
                    int val=int.Parse(myValues.GetValue(l).ToString());
                    System.Drawing.SolidBrush sb1 = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(196,255-val,255-val,255));
                    System.Drawing.SolidBrush sb2 = new System.Drawing.SolidBrush(System.Drawing.Color.Navy);
                    // Cells are one pixel smaller than the pitch, leaving a one-pixel gap between
                    // them as grid lines.
                    System.Drawing.Rectangle rect = new System.Drawing.Rectangle(i * myStretch, j * myStretch, myStretch-1, myStretch-1);
                    e.Graphics.FillRectangle(sb1, rect);
                    e.Graphics.DrawString(myValues.GetValue(l).ToString(), Font, sb2,new System.Drawing.Point(myStretch*i,myStretch*j+padding));
                    sb1.Dispose();
                    sb2.Dispose();
                    l++;
                }
            }
        }
    }
}

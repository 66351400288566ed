/*
 * Lets the user place an image on a scaled preview of the printed page and hands the chosen offset
 * back to LorsaLio in page units. The zoom list sets ScaleFactor, and ChangeSize applies it to the
 * page box, the image box and the margin outline that DrawRectangleInt draws. The image box can be
 * dragged, or snapped to a corner or the centre by the radio buttons. Positions are kept in
 * preview pixels inside panel2 and divided by ScaleFactor only when read back.
 */
namespace LorsaLio
{
    using System;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Text;
    using System.Windows.Forms;

    public partial class SetImageLocation : Form
    {
        private System.Drawing.PointF MouseDownLocation;
        /// <summary>
        /// Extra gap in preview pixels between a snapped image and the margin: 20 at 100% zoom, 8
        /// at 40% (20 × 0.4, truncated).
        /// </summary>
        private int MargintoAdd { get => (int)(20 * ScaleFactor); }
        private float ScaleFactor = 1;
        /// <summary>
        /// Read when the form is built, from the default page settings of LorsaLio's print
        /// document; every snap and the margin outline use these values scaled by ScaleFactor.
        /// </summary>
        private System.Drawing.Printing.Margins margins = LorsaLio.Instance.printDocument1.DefaultPageSettings.Margins;

        public SetImageLocation()
        {
            this.InitializeComponent();
            // Setting the index fires comboBox1_SelectedIndexChanged, so ScaleFactor becomes 0.4
            // and both boxes are sized and the page drawn before the image is placed below.
            this.comboBox1.SelectedIndex = 3;
            this.pictureBox_Image.Image = LorsaLio.Instance.imageFactory.Image;
            // User_Point is in page units, so it is scaled to preview pixels first; for example,
            // (100, 200) at 0.4 puts the image 40, 80 pixels from the page's corner.
            this.MoveImage1(this.PointF_OP_MUL(LorsaLio.User_Point, this.ScaleFactor));
        }

        private void customPicBox1_Click(object sender, EventArgs e)
        {
        }

        private void pictureBox_Image_Click(object sender, EventArgs e)
        {
        }

        private void pictureBox_Image_MouseDown(object sender, MouseEventArgs e)
        {

                if (e.Button == MouseButtons.Left)
                {

                    // Grab point, relative to the image box, which MouseMove uses to keep that
                    // point under the cursor.
                    MouseDownLocation = e.Location;
                }
            
        }

        private void pictureBox_Image_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {

                // e.X is relative to the image box, so the box moves by e.X minus the grab X;
                // grabbing at 30 and reaching 40 moves Left by 10.
                this.pictureBox_Image.Left = e.X + this.pictureBox_Image.Left - (int)(this.MouseDownLocation.X);
                this.pictureBox_Image.Top = e.Y + this.pictureBox_Image.Top - (int)(this.MouseDownLocation.Y);
            }
            // Runs on every move, with or without a button pressed, so User_Point always holds the
            // current offset in page units, as the constructor reads it.
            LorsaLio.User_Point = this.PageOffset();
        }
        
        private void label3_Click(object sender, EventArgs e)
        {
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.MoveImage(new PointF(0, 0));
        }
        public void MoveImage(PointF p)
        {
            // PointF_OP_Minus returns its second argument minus its first, so Location becomes the
            // page box's location minus p; (0,0) puts the image at the page's top-left corner, and
            // a negative p moves it inward.
            this.pictureBox_Image.Location = Convert(this.PointF_OP_Minus(p, pictureBox_parent.Location));
        }

        private PointF PointF_OP_Minus(PointF B, PointF A)
        {
            return new PointF(A.X - B.X, A.Y - B.Y);
        }
        private PointF PointF_OP_Div(PointF A, float value = 0.4f)
        {
            return new PointF(A.X / value, A.Y / value);
        }
        private PointF PointF_OP_MUL(PointF A, float value = 0.4f)
        {
            return new PointF(A.X * value, A.Y * value);
        }
        /// <summary>
        /// The image's offset from the page's top-left corner, in page units: the preview offset
        /// divided by the zoom.
        /// </summary>
        private Point PageOffset()
        {
            // Example: page box at (0,0), image at (40,80) and ScaleFactor 0.4 give (100,200);
            // Convert truncates any fraction.
            return this.Convert(this.PointF_OP_Div(this.PointF_OP_Minus(this.pictureBox_parent.Location, this.pictureBox_Image.Location), this.ScaleFactor));
        }
        private void button2_Click(object sender, EventArgs e)
        {
            // The offset is read from the box positions, so a radio-button snap with no mouse move
            // afterwards is still captured.
            LorsaLio.User_Point = LorsaLio.Mypoint = this.PageOffset();
            LorsaLio.Instance.MyFormClosed();
            this.Close();
        }

        private void radioButtonTR_CheckedChanged(object sender, EventArgs e)
        {
            // x puts the image's right edge MargintoAdd plus the scaled right margin inside the
            // page's right edge; y is the scaled top margin plus MargintoAdd.
            this.MoveImage1(new PointF(this.pictureBox_parent.Width - pictureBox_Image.Width - this.MargintoAdd - this.margins.Right * ScaleFactor, this.margins.Top * ScaleFactor + this.MargintoAdd));
        }

        private void radioButtonTL_CheckedChanged(object sender, EventArgs e)
        {

            // Negated because MoveImage subtracts p from the page location, which places the image
            // the scaled margins plus MargintoAdd inside the page.
            this.MoveImage(new PointF( -this.margins.Left * this.ScaleFactor - MargintoAdd, -this.margins.Top * this.ScaleFactor - MargintoAdd));
        }

        public void MoveImage1(PointF A)
        {
            // A is relative to the page box and is added to its location, unlike in MoveImage;
            // fractions are truncated first.
            this.pictureBox_Image.Location = new Point((int)A.X + this.pictureBox_parent.Location.X, (int)A.Y + this.pictureBox_parent.Location.Y);
        }

        public Point Convert(PointF P)
        {
            // The casts truncate toward zero, so 12.9 becomes 12 and -12.9 becomes -12.
            return new Point((int)(P.X), (int)(P.Y));
        }

        private void radioButton_C_CheckedChanged(object sender, EventArgs e)
        {
            // Width and Height are ints, so the halves use integer division; a page of 340 and an
            // image of 71 give x = 134.
            this.MoveImage1(new PointF((this.pictureBox_parent.Width - pictureBox_Image.Width) / 2, (this.pictureBox_parent.Height - this.pictureBox_Image.Height) / 2));
        }

        private void radioButton_BL_CheckedChanged(object sender, EventArgs e)
        {
            this.MoveImage1(new PointF(margins.Left * ScaleFactor +MargintoAdd, this.pictureBox_parent.Height - this.pictureBox_Image.Height -margins.Bottom * ScaleFactor-MargintoAdd));
        }

        private void radioButton_BR_CheckedChanged(object sender, EventArgs e)
        {
            this.MoveImage1(new PointF(this.pictureBox_parent.Width - pictureBox_Image.Width-MargintoAdd -this.margins.Right*this.ScaleFactor, pictureBox_parent.Height-pictureBox_Image.Height - margins.Bottom*this.ScaleFactor-this.MargintoAdd));

        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each index matches the percentage at that position in the list; any other index,
            // such as -1, keeps the old ScaleFactor but still resizes.
            if (this.comboBox1.SelectedIndex == 0)
            {
                this.ScaleFactor = 1;
            }
            else if (this.comboBox1.SelectedIndex == 1)
            {
                this.ScaleFactor = 0.8f;
            }
            else if (this.comboBox1.SelectedIndex == 2)
            {
                this.ScaleFactor = 0.6f;
            }
            else if (this.comboBox1.SelectedIndex == 3)
            {
                this.ScaleFactor = 0.4f;
            }
            else if (this.comboBox1.SelectedIndex == 4)
            {
                this.ScaleFactor = 0.2f;
            }
            else if (this.comboBox1.SelectedIndex == 5)
            {
                this.ScaleFactor = 0.1f;
            }
            this.ChangeSize();
        }

        public void ChangeSize()
        {
            // Both sizes are LorsaLio's page and image sizes times the zoom, truncated; the image
            // box's location is left unchanged.
            this.pictureBox_parent.Size = new Size((int)(LorsaLio.User_Page_Size.Width * this.ScaleFactor), (int)(LorsaLio.User_Page_Size.Height * this.ScaleFactor));
            this.pictureBox_Image.Size= new Size((int)(LorsaLio.User_Image_Size.Width * this.ScaleFactor), (int)(LorsaLio.User_Image_Size.Height * this.ScaleFactor));
            this.DrawRectangleInt();
        }
        public void DrawRectangleInt()
        {
            Pen p = new Pen(Color.Black, 2);
            int x = (int)(margins.Left * ScaleFactor);
            int y = (int)(margins.Top * ScaleFactor);
            // Example: a 340-pixel page with left and right margins of 100 at 0.4 gives x = 40 and
            // width = 340 − 40 − 40 = 260.
            int width = this.pictureBox_parent.Size.Width - x - (int)(margins.Right * ScaleFactor);
            int height = this.pictureBox_parent.Size.Height - y - (int)(margins.Bottom * ScaleFactor);
            // The page box must be at least 1×1 after scaling, because Bitmap rejects a zero width
            // or height.
            Bitmap B = new Bitmap(this.pictureBox_parent.Size.Width, this.pictureBox_parent.Size.Height);
            Graphics g = Graphics.FromImage(B);
            g.Clear(Color.White);
            g.DrawRectangle(p, x, y, width, height);
            g.Dispose();
            p.Dispose();
            // The page drawn before is released once the new one is shown.
            Image old = this.pictureBox_parent.Image;
            this.pictureBox_parent.Image = B;
            old?.Dispose();
        }
    }
}

/*
 * Loads a chosen picture with ImageProcessor's ImageFactory and records two sizes in static
 * fields, both in hundredths of an inch: the default paper size and the picture's physical size.
 * It then opens a SetImageLocation window owned by this form. MyFormClosed prints the picture, and
 * the PrintPage handler draws it at Mypoint with User_Image_Size.
 */
namespace LorsaLio
{
    using System;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using ImageProcessor;

    public partial class LorsaLio : Form
    {
        public static LorsaLio Instance;
        /// <summary>
        /// The image's offset from the page's top-left corner, in page units (hundredths of an inch).
        /// </summary>
        public static PointF User_Point;
        /// <summary>
        /// Top-left corner at which the print handler draws the picture.
        /// </summary>
        public static Point Mypoint;
        public static Size User_Page_Size;
        public static Size User_Image_Size;
        public ImageFactory imageFactory = new ImageFactory();

        public LorsaLio()
        {
            this.InitializeComponent();
            Instance = this;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                this.OpenImage(this.openFileDialog1.FileName);
            }
        }

        public void OpenImage(string path)
        {
            this.imageFactory.Load(path);
            PaperSize paper = this.printDocument1.DefaultPageSettings.PaperSize;
            User_Page_Size = new Size(paper.Width, paper.Height);
            Image image = this.imageFactory.Image;
            // Pixels divided by dots per inch, times 100: a 300-pixel-wide picture at 96 dpi gives
            // 312, truncated from 312.5.
            User_Image_Size = new Size((int)(image.Width * 100 / image.HorizontalResolution), (int)(image.Height * 100 / image.VerticalResolution));
            new SetImageLocation().Show(this);
        }

        public void MyFormClosed()
        {
            this.printDocument1.Print();
        }

        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The print page's Graphics measures in hundredths of an inch by default, so the
            // picture prints at its physical size.
            e.Graphics.DrawImage(this.imageFactory.Image, new Rectangle(Mypoint, User_Image_Size));
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(120, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Open image...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif";
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // LorsaLio
            // 
            this.ClientSize = new System.Drawing.Size(284, 61);
            this.Controls.Add(this.button1);
            this.Name = "LorsaLio";
            this.Text = "LorsaLio";
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        public System.Drawing.Printing.PrintDocument printDocument1;
    }
}

/*
 * Tests the image-location dialog of LorsaLio through its main window: the 40 % preview of page
 * and image, the corner and centre buttons, dragging, reset, zoom, and the Set button that prints.
 * Each test gets a fresh main window, writes a red bitmap to a temporary file and opens it, then
 * reads the dialog's private controls and calls its handlers by reflection. Expected preview
 * positions are worked out from the print document's page margins and the 0.4 scale. Positions
 * kept in LorsaLio's static members are in hundredths of an inch, so each is the preview pixel
 * count divided by 0.4. Static state is reset in the constructor and every open form is disposed
 * afterwards, so one test never sees another's dialogs.
 */
namespace LorsaLio.Tests
{
    using System;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using Xunit;

    // Each test opens a 96 x 48 px image at 96 dpi (1 x 0.5 inch) through the main window, as a user
    // would, and works on the location dialog it opens.
    public class SetImageLocationTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own main window.
        /// </summary>
        readonly LorsaLio main = new LorsaLio();
        readonly string imagePath = Path.Combine(Path.GetTempPath(), "lorsalio-test.png");

        public SetImageLocationTests()
        {
            // User_Point is static and would carry over from an earlier test; clearing it makes
            // the dialog open with the image at the page origin unless the test sets it first.
            LorsaLio.User_Point = PointF.Empty;
            using (var bitmap = new Bitmap(96, 48))
            {
                // The fill is red so that the print test can find the image on the printed page.
                using (var g = Graphics.FromImage(bitmap)) g.Clear(Color.Red);
                bitmap.Save(imagePath);
            }
        }

        public void Dispose()
        {
            // Disposing every open form keeps a leftover SetImageLocation from being picked up by
            // Open in a later test.
            foreach (var form in Application.OpenForms.Cast<Form>().ToArray()) form.Dispose();
        }

        SetImageLocation Open()
        {
            main.OpenImage(imagePath);
            // Last() takes the newest dialog, because a test that reopens the image has two
            // dialogs open.
            return Application.OpenForms.OfType<SetImageLocation>().Last();
        }

        /// <summary>
        /// If a field is renamed, GetField returns null and the test fails with a
        /// NullReferenceException rather than an assertion.
        /// </summary>
        static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// Invokes a private event handler directly; the tests pass null as its sender.
        /// </summary>
        static void Call(object form, string name, params object[] args) =>
            form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);

        /// <summary>
        /// The expected preview positions are derived from these margins rather than fixed, so they
        /// hold for any default page settings.
        /// </summary>
        Margins PageMargins => main.printDocument1.DefaultPageSettings.Margins;

        // The image's offset from the page box, in preview pixels.
        static Point Offset(SetImageLocation dialog)
        {
            Point image = Field<PictureBox>(dialog, "pictureBox_Image").Location, page = Field<PictureBox>(dialog, "pictureBox_parent").Location;
            return new Point(image.X - page.X, image.Y - page.Y);
        }

        // Preview positions come from float arithmetic truncated to pixels, so they may be one pixel off.
        static void Near(Point expected, Point actual)
        {
            Assert.InRange(actual.X, expected.X - 1, expected.X + 1);
            Assert.InRange(actual.Y, expected.Y - 1, expected.Y + 1);
        }

        [Fact]
        public void OpeningShowsThePageAt40PercentWithTheMarginRectangle()
        {
            // At the 0.4 scale this point gives the expected offset: 100 × 0.4 = 40 and 200 × 0.4
            // = 80.
            LorsaLio.User_Point = new PointF(100, 200);
            var dialog = Open();
            var page = Field<PictureBox>(dialog, "pictureBox_parent");
            Size paper = LorsaLio.User_Page_Size;
            // 96 x 48 px at 96 dpi is 1 x 0.5 inch, kept in hundredths of an inch; at 0.4 this
            // gives the 40 x 20 preview box.
            Assert.Equal(new Size(100, 50), LorsaLio.User_Image_Size);
            Assert.Equal(new Size((int)(paper.Width * 0.4f), (int)(paper.Height * 0.4f)), page.Size);
            Assert.Equal(new Size(40, 20), Field<PictureBox>(dialog, "pictureBox_Image").Size);
            Assert.Equal(new Point(40, 80), Offset(dialog));
            var drawn = (Bitmap)page.Image;
            int left = (int)(PageMargins.Left * 0.4f), top = (int)(PageMargins.Top * 0.4f);
            // The left margin line runs through (left, top + 10), so that pixel is black, while 10
            // px inside the margin the page is white.
            Assert.Equal(Color.Black.ToArgb(), drawn.GetPixel(left, top + 10).ToArgb());
            Assert.Equal(Color.White.ToArgb(), drawn.GetPixel(left + 10, top + 10).ToArgb());
        }

        [Fact]
        public void CornerAndCentreButtonsPlaceTheImageInsideTheMarginsPlusTheInset()
        {
            var dialog = Open();
            Size page = Field<PictureBox>(dialog, "pictureBox_parent").Size;
            Margins m = PageMargins;
            // The corner positions keep an 8 px gap inside the margin rectangle; with margins of
            // 100, left and top are 100 × 0.4 + 8 = 48.
            int inset = 8, left = (int)(m.Left * 0.4f) + inset, top = (int)(m.Top * 0.4f) + inset;
            // Right and bottom subtract the 40 x 20 preview image, the inset and the far margin
            // from the page size.
            int right = (int)(page.Width - 40 - inset - m.Right * 0.4f), bottom = (int)(page.Height - 20 - m.Bottom * 0.4f - inset);
            var expected = new[] {
                ("radioButton_TL", new Point(left, top)), ("radioButton_TR", new Point(right, top)),
                ("radioButton_BL", new Point(left, bottom)), ("radioButton_BR", new Point(right, bottom)),
                ("radioButton_C", new Point((page.Width - 40) / 2, (page.Height - 20) / 2)) };
            foreach (var (button, point) in expected)
            {
                // Setting Checked raises CheckedChanged as a click would, and the image must move
                // in response.
                Field<RadioButton>(dialog, button).Checked = true;
                Near(point, Offset(dialog));
            }
        }

        [Fact]
        public void DraggingMovesTheImageByTheCursorsDistance()
        {
            var dialog = Open();
            // Pressing at (5, 5) on the image and moving to (45, 25) is a drag of (40, 20); the
            // image starts at the origin because the constructor cleared User_Point.
            Call(dialog, "pictureBox_Image_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Call(dialog, "pictureBox_Image_MouseMove", null, new MouseEventArgs(MouseButtons.Left, 0, 45, 25, 0));
            Assert.Equal(new Point(40, 20), Offset(dialog));
            // 40 x 20 preview pixels at 0.4 is 100 x 50 hundredths of an inch, and the move must
            // store this point.
            Assert.Equal(new PointF(100, 50), LorsaLio.User_Point);
            // A second dialog opened after the drag must start where the drag left the image.
            Near(new Point(40, 20), Offset(Open()));
        }

        [Fact]
        public void ResetPutsTheImageAtThePageOrigin()
        {
            LorsaLio.User_Point = new PointF(100, 200);
            var dialog = Open();
            // button1 moves the image from (40, 80) back to the page origin.
            Call(dialog, "button1_Click", null, EventArgs.Empty);
            Assert.Equal(Point.Empty, Offset(dialog));
        }

        [Fact]
        public void ZoomResizesPageAndImage()
        {
            var dialog = Open();
            // Index 0 of comboBox1 is the 100 % zoom, so the page shows at the paper's size and
            // the image at its 100 x 50 size.
            Field<ComboBox>(dialog, "comboBox1").SelectedIndex = 0;
            Assert.Equal(LorsaLio.User_Page_Size, Field<PictureBox>(dialog, "pictureBox_parent").Size);
            Assert.Equal(new Size(100, 50), Field<PictureBox>(dialog, "pictureBox_Image").Size);
        }

        [Fact]
        public void SetPrintsThePageWithTheImageWhereItWasPlacedAndReopensThere()
        {
            var dialog = Open();
            Field<RadioButton>(dialog, "radioButton_TL").Checked = true;
            // PreviewPrintController renders the printed page to an in-memory image instead of
            // sending it to a printer, so the test can read its pixels.
            var preview = new PreviewPrintController();
            main.printDocument1.PrintController = preview;
            // button2 prints through printDocument1 and stores the image position in Mypoint.
            Call(dialog, "button2_Click", null, EventArgs.Empty);
            // Mypoint is the preview offset scaled back by 0.4: with a left margin of 100, (40 +
            // 8) / 0.4 = 120.
            Point expected = new Point((int)((PageMargins.Left * 0.4f + 8) / 0.4f), (int)((PageMargins.Top * 0.4f + 8) / 0.4f));
            Assert.Equal(expected, LorsaLio.Mypoint);

            var page = (Bitmap)preview.GetPreviewPageInfo().Single().Image;
            // The rendered page's pixels per inch are its width in pixels divided by the paper
            // width in inches.
            float dpi = page.Width / (LorsaLio.User_Page_Size.Width / 100f);
            Func<int, int> px = units => (int)(units * dpi / 100);
            // The centre of the 100 x 50 image must be red, and a point 10 units to the left of
            // the image must not be.
            Assert.Equal(Color.Red.ToArgb(), page.GetPixel(px(expected.X + 50), px(expected.Y + 25)).ToArgb());
            Assert.NotEqual(Color.Red.ToArgb(), page.GetPixel(px(expected.X - 10), px(expected.Y + 25)).ToArgb());

            var reopened = Open();
            // Reopening the dialog after Set must show the image where it was placed.
            Near(Offset(dialog), Offset(reopened));
        }
    }
}

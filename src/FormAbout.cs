/*
 * Builds an About dialog that shows a scaled logo with the program name and assembly version drawn
 * over it. The constructor moves the version label onto the picture box, and the logo is scaled
 * and set only when the form is first shown.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Oscilloscope
{
    public partial class FormAbout : Form
    {
        public FormAbout()
        {
            this.InitializeComponent();

            // The label's Location is relative to the form's client area; passing it through
            // screen coordinates into the picture box's client area keeps the label at the same
            // on-screen spot once it becomes the picture box's child.
            Point labelPosition = this.PointToScreen( this.LabelVersion.Location );
            labelPosition = this.PictureBoxAboutImage.PointToClient( labelPosition );

            // As a child of the picture box, the label's transparent background shows the image
            // rather than the form.
            this.LabelVersion.Parent = this.PictureBoxAboutImage;
            this.LabelVersion.Location = labelPosition;
            this.LabelVersion.ForeColor = Color.White;
            this.LabelVersion.BackColor = Color.Transparent;
            // Only major, minor and build of the executing assembly are shown; the revision part
            // is left out.
            this.LabelVersion.Text = ResourceMain.Oscilloscope + " - " + ResourceMain.Version + " " +
                                     Assembly.GetExecutingAssembly().GetName().Version.Major + "." +
                                     Assembly.GetExecutingAssembly().GetName().Version.Minor + "." +
                                     Assembly.GetExecutingAssembly().GetName().Version.Build;
        }

        private void DrawLogo()
        {
            // Each read of the resource makes a new bitmap, so it is read once and released below.
            Bitmap image = ResourceMain.About_Mercurio_IV;
            float widthProportion = (float) this.PictureBoxAboutImage.Width/image.Width;
            float heightProportion = (float) this.PictureBoxAboutImage.Height/
                                     image.Height;

            // The smaller ratio is used for both sides so the whole image fits and keeps its
            // shape. Example: a 400x200 box and an 800x200 image give 0.5 and 1.0, so 0.5 stays
            // and the logo is 400x100.
            if ((widthProportion != heightProportion) && (heightProportion < widthProportion))
            {
                widthProportion = heightProportion;
            }


            Bitmap logo =
                new Bitmap(image,
                           new Size((int) (widthProportion*image.Width),
                                    (int) (widthProportion*image.Height)));
            image.Dispose();

            this.PictureBoxAboutImage.BackgroundImage = logo;
            // The scaled bitmap stays in use as the background image, so it is released only with
            // the form.
            this.Disposed += delegate { logo.Dispose(); };
        }

        /// <summary>
        /// Runs once the form is first displayed, when the picture box has its laid-out size.
        /// </summary>
        private void OnFormShown(object sender, EventArgs e)
        {
            this.DrawLogo();
        }
    }
}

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

            // Converts the label's form-relative position to picture-box coordinates so it stays
            // in place once reparented below.
            Point labelPosition = this.PointToScreen( this.LabelVersion.Location );
            labelPosition = this.PictureBoxAboutImage.PointToClient( labelPosition );

            // Transparent only reveals the parent's background, so the label must be a child of
            // the picture box for the logo to show through.
            this.LabelVersion.Parent = this.PictureBoxAboutImage;
            this.LabelVersion.Location = labelPosition;
            this.LabelVersion.ForeColor = Color.White;
            this.LabelVersion.BackColor = Color.Transparent;
            this.LabelVersion.Text = ResourceMain.Oscilloscope + " - " + ResourceMain.Version + " " +
                                     Assembly.GetExecutingAssembly().GetName().Version.Major + "." +
                                     Assembly.GetExecutingAssembly().GetName().Version.Minor + "." +
                                     Assembly.GetExecutingAssembly().GetName().Version.Build;
        }

        private void DrawLogo()
        {
            float widthProportion = (float) this.PictureBoxAboutImage.Width/ResourceMain.About_Mercurio_IV.Width;
            float heightProportion = (float) this.PictureBoxAboutImage.Height/
                                     ResourceMain.About_Mercurio_IV.Height;

            // Keeps the smaller ratio so the logo fits both ways without distortion: a 400x200 box
            // and an 800x200 image give 0.5 and 1.0, scaling it to 400x100.
            if ((widthProportion != heightProportion) && (heightProportion < widthProportion))
            {
                widthProportion = heightProportion;
            }


            Bitmap logo =
                new Bitmap(ResourceMain.About_Mercurio_IV,
                           new Size((int) (widthProportion*ResourceMain.About_Mercurio_IV.Width),
                                    (int) (widthProportion*ResourceMain.About_Mercurio_IV.Height)));

            this.PictureBoxAboutImage.BackgroundImage = logo;
        }

        private void OnFormShown(object sender, EventArgs e)
        {
            this.DrawLogo();
        }
    }
}

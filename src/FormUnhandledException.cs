/*
 * Shows an unhandled error to the user and lets them save it as a text file. The caller sets the
 * four write-only properties before showing the form. OnShown copies them into read-only text
 * boxes and picks the label text and colour from WillExit. OnButtonSave writes the text boxes, not
 * the properties, as three headed sections, and reports success or failure in a message box
 * instead of throwing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Oscilloscope
{
    public partial class FormUnhandledException : Form
    { 
        /// <summary>
        /// The setter is public and the getter private, so only this form reads the values it is
        /// given.
        /// </summary>
        public string ErrorMessage { private get; set; }
        public string ProgramVersion { private get; set; }
        public string ErrorLocation { private get; set; }
        public bool WillExit { private get; set; }

        public FormUnhandledException()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on the Shown event, so properties set any time before the form first appears are
        /// picked up; changes made after that are not displayed.
        /// </summary>
        private void OnShown(object sender, EventArgs e)
        {
            // Copy text from program
            TextBoxErrorMessage.Text = ErrorMessage;
            TextBoxSoftwareVersion.Text = ProgramVersion;
            TextBoxErrorLocation.Text = ErrorLocation;

            // Update will continue label
            if (WillExit)
            {
                LabelExecutionInform.Text = ResourceMain.ProgramWillExit;
                LabelExecutionInform.ForeColor = Color.Red;
            }
            else
            {
                LabelExecutionInform.Text = ResourceMain.ProgramWillContinue;
                LabelExecutionInform.ForeColor = Color.Blue;
            }
        }

        private void OnButtonSave(object sender, EventArgs e)
        {
            // Let user identify where file should go
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // DefaultExt adds .txt when the typed name has no extension.
            saveFileDialog.DefaultExt = "txt";
            saveFileDialog.Filter = ResourceMain.TXTFilter;
            // Cancelling the dialog leaves nothing written.
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Save to file
            try
            {
                // StreamWriter replaces any existing file with the same name. The using block closes
                // it even when a write fails.
                using (TextWriter textWriter = new StreamWriter(saveFileDialog.FileName))
                {
                    textWriter.WriteLine(ResourceMain.SoftwareVersion);
                    textWriter.WriteLine("--------------------------------------------------------------------------------");
                    textWriter.WriteLine(TextBoxSoftwareVersion.Text);
                    textWriter.WriteLine();

                    textWriter.WriteLine(ResourceMain.ErrorMessage);
                    textWriter.WriteLine("--------------------------------------------------------------------------------");
                    textWriter.WriteLine(TextBoxErrorMessage.Text);
                    textWriter.WriteLine();

                    textWriter.WriteLine(ResourceMain.ErrorLocation);
                    textWriter.WriteLine("--------------------------------------------------------------------------------");
                    textWriter.WriteLine(TextBoxErrorLocation.Text);
                }

                MessageBox.Show(ResourceMain.TextFileSavedSuccessfuly, ResourceMain.TextFileSavedSucessfulyCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception exc)
            {
                // Any failure, such as a denied path, is reported with the exception message
                // inserted into the resource format string.
                MessageBox.Show(string.Format(ResourceMain.ErrorSavingTextFile, exc.Message), ResourceMain.ErrorSavingTextFileCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

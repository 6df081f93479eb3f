/*
 * Opens each window and checks its title, its layout and a few of its dialogs' behaviours. The
 * assembly attribute below turns off parallel runs for the whole test assembly, so tests that open
 * forms or start a stub board run one at a time. AssertLaidOut walks the control tree recursively
 * and requires every named, visible control to lie inside its parent's client area without
 * touching any sibling.
 */
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Oscilloscope.Tests
{
    public class WindowTests
    {
        // Each window opens with its layout resources: every control lies inside its parent and no
        // two siblings overlap, which fails when a window's resources or an entry are missing.
        [Fact]
        public void EachWindowOpensLaidOut()
        {
            // The windows that need a target version get board version 2.0.
            var target = new TargetVersion { BoardMajor = 2, BoardMinor = 0 };
            Form[] forms =
            {
                new FormMain(), new FormAbout(), new FormIPSettings(), new FormChangeIP(new Connection(), IPAddress.Loopback),
                new FormPreferences { TargetVersion = target }, new FormTargetInfo(target), new FormUnhandledException()
            };
            foreach (Form form in forms)
            {
                // Showing the form and pumping messages lets it finish layout before any bounds
                // are read.
                form.Show();
                Application.DoEvents();
                Assert.False(string.IsNullOrEmpty(form.Text), form.Name);
                AssertLaidOut(form);
                form.Dispose();
            }
        }

        [Fact]
        public void IPSettingsOkKeepsTheTypedAddress()
        {
            using (var form = new FormIPSettings { Address = "127.0.0.1" })
            {
                form.Show();
                // Find searches nested containers, and [0] throws when a named control is missing,
                // which fails the test.
                form.Controls.Find("TextBoxAddress", true)[0].Text = "127.0.0.5";
                ((Button)form.Controls.Find("ButtonOK", true)[0]).PerformClick();
                Assert.Equal("127.0.0.5", form.Address);
            }
        }

        [Fact]
        public void ChangingTheKitAddressOfANameThatDoesNotResolveShowsInvalidAddress()
        {
            // Names under the .invalid domain never resolve, so the kit-address change must fail
            // with a single Error message box.
            using (var form = new FormIPSettings { Address = "board.invalid", Connected = true, Connection = new Connection() })
            {
                form.Show();
                var button = (Button)form.Controls.Find("ButtonChangeKitSettings", true)[0];
                Assert.Equal(new[] { ResourceMain.Error }, ConnectionTests.AnsweringMessageBoxes(button.PerformClick));
            }
        }

        [Fact]
        public void AboutShowsTheProgramVersion()
        {
            using (var form = new FormAbout())
            {
                System.Version version = typeof(FormAbout).Assembly.GetName().Version;
                // Only Major, Minor and Build appear in the label. Revision is left out.
                Assert.Equal("Oscilloscope - Version " + version.Major + "." + version.Minor + "." + version.Build,
                    form.Controls.Find("LabelVersion", true)[0].Text);
            }
        }

        [Fact]
        public void ErrorReportShowsMessageVersionAndLocation()
        {
            using (var form = new FormUnhandledException { ErrorMessage = "boom", ProgramVersion = "Oscilloscope 1.0.0", ErrorLocation = "at Here", WillExit = true })
            {
                form.Show();
                Application.DoEvents();
                // With WillExit set, the execution label must say the program will exit.
                Assert.Equal(new[] { "boom", "Oscilloscope 1.0.0", "at Here", "The program will exit." },
                    new[] { "TextBoxErrorMessage", "TextBoxSoftwareVersion", "TextBoxErrorLocation", "LabelExecutionInform" }
                        .Select(name => form.Controls.Find(name, true)[0].Text));
            }
        }

        private static void AssertLaidOut(Control parent)
        {
            // Tab pages are left out because the pages of one TabControl share the same bounds and
            // would count as overlaps.
            Control[] children = parent.Controls.Cast<Control>().Where(c => c.Visible && c.Name != "" && !(c is ToolStrip) && !(c is TabPage)).ToArray();
            foreach (Control child in children)
            {
                Assert.True(parent.ClientRectangle.Contains(child.Bounds), parent.Name + " / " + child.Name + " " + child.Bounds);
                // Every pair is compared in both directions, so an overlap is reported under
                // whichever control comes first.
                foreach (Control other in children.Where(c => c != child))
                    Assert.False(child.Bounds.IntersectsWith(other.Bounds), child.Name + " overlaps " + other.Name);
                AssertLaidOut(child);
            }
            // Tab pages were filtered out above, so their contents are checked here, each page as
            // its own parent.
            if (parent is TabControl)
                foreach (Control page in parent.Controls)
                    AssertLaidOut(page);
        }
    }
}

/*
 * Drives FormMain through its private controls, which it reaches by reflection. The settings test
 * changes two values and closes the form so they are stored. It then opens a new FormMain,
 * compares the values, and restores the originals before closing again. The target test checks
 * that the combo box and the menu items track each other and rebuild the input and trigger lists.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Oscilloscope.Tests
{
    public class FormMainTests
    {
        internal static T Field<T>(object form, string name)
        {
            // A renamed field makes GetField return null, so this line throws
            // NullReferenceException; a field of another type throws InvalidCastException.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        internal static FormMain Open()
        {
            var form = new FormMain();
            form.Show();
            // Runs the messages queued by Show before the test reads the controls.
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void SettingsAreWrittenAndRestoredAtTheNextStart()
        {
            FormMain form = Open();
            var target = Field<ToolStripComboBox>(form, "ToolStripComboBoxTarget");
            int originalTarget = target.SelectedIndex;
            // A stored V1.1 rebuilds the channel lists at the next start, which must not reset channel 0.
            target.SelectedIndex = 0;
            decimal amplitude = Field<NumericUpDown>(form, "NumericUpDownAmplitude").Value;
            object secByDiv = Field<DomainUpDown>(form, "DomainUpDownSecDiv").SelectedItem;
            // Each new value differs from the current one (3.5 if it is already 2.5, else 2.5; 2
            // ms if it is 5 ms, else 5 ms), so a value that was not restored shows up as a
            // failure.
            Field<NumericUpDown>(form, "NumericUpDownAmplitude").Value = amplitude == 2.5m ? 3.5m : 2.5m;
            Field<DomainUpDown>(form, "DomainUpDownSecDiv").SelectedItem = "5 ms".Equals(secByDiv) ? "2 ms" : "5 ms";
            // The values are read back because a control may adjust what it is given; the
            // comparison uses what the control holds.
            decimal changedAmplitude = Field<NumericUpDown>(form, "NumericUpDownAmplitude").Value;
            object changedSecByDiv = Field<DomainUpDown>(form, "DomainUpDownSecDiv").SelectedItem;
            form.Close();

            form = Open();
            Assert.Equal(changedAmplitude, Field<NumericUpDown>(form, "NumericUpDownAmplitude").Value);
            Assert.Equal(changedSecByDiv, Field<DomainUpDown>(form, "DomainUpDownSecDiv").SelectedItem);
            // The originals are restored before closing, so this close stores the settings as they
            // began.
            Field<NumericUpDown>(form, "NumericUpDownAmplitude").Value = amplitude;
            Field<DomainUpDown>(form, "DomainUpDownSecDiv").SelectedItem = secByDiv;
            Field<ToolStripComboBox>(form, "ToolStripComboBoxTarget").SelectedIndex = originalTarget;
            form.Close();
        }

        [Fact]
        public void TargetComboAndMenuStayInStepAndSetTheChannelLists()
        {
            FormMain form = Open();
            var combo = Field<ToolStripComboBox>(form, "ToolStripComboBoxTarget");
            int original = combo.SelectedIndex;
            var inputs = Field<CheckedListBox>(form, "CheckedListBoxInputChannel");
            var triggers = Field<ComboBox>(form, "ComboBoxTriggerChannel");

            combo.SelectedIndex = 0;
            Assert.True(Field<ToolStripMenuItem>(form, "ToolStripMenuItemSettingsTargetV11").Checked);
            Assert.False(Field<ToolStripMenuItem>(form, "ToolStripMenuItemSettingsTargetV20").Checked);
            Assert.Equal(new object[] { "Channel 0", "Channel 1" }, inputs.Items.Cast<object>());
            // Two inputs give three trigger entries and four give five: one more than the number
            // of inputs each time.
            Assert.Equal(3, triggers.Items.Count);

            // Clicking the menu item must move the combo box to index 1 and uncheck the other
            // item.
            Field<ToolStripMenuItem>(form, "ToolStripMenuItemSettingsTargetV20").PerformClick();
            Assert.Equal(1, combo.SelectedIndex);
            Assert.False(Field<ToolStripMenuItem>(form, "ToolStripMenuItemSettingsTargetV11").Checked);
            Assert.Equal(new object[] { "Channel 1A", "Channel 2A", "Channel 1B", "Channel 2B" }, inputs.Items.Cast<object>());
            Assert.Equal(5, triggers.Items.Count);

            combo.SelectedIndex = original;
            form.Close();
        }
    }
}

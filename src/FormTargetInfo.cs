/*
 * Shows, in a fixed dialog, the board and firmware details of one TargetVersion, filled once in
 * the constructor.
 */
using System;
using System.Windows.Forms;

namespace Oscilloscope
{
    public partial class FormTargetInfo : Form
    {
        public FormTargetInfo(TargetVersion tv)
        {
            InitializeComponent();

            LabelValueBoard.Text = ResourceMain.BoardName    + " " + tv.BoardMajor + ".x";

            // The input channel count is looked up from board major, minor and RTL revision; the
            // output count is one constant for every board.
            LabelValueAnalogInputs.Text = Convert.ToString(HardwareDefines.GetAcquisitionDefines(tv.BoardMajor, tv.BoardMinor, tv.RTLRevision).NumChannels);
            LabelValueAnalogOutputs.Text = Convert.ToString(HardwareDefines.NumDAChannels);
            LabelValueFirmwareVersion.Text = tv.FirmwareMajor + "." + tv.FirmwareMinor + "." + tv.FirmwareRevision;
            LabelValueRTLVersion.Text = Convert.ToString(tv.RTLRevision);
        }
    }
}

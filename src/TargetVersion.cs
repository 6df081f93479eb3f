/*
 * Holds the firmware, board and RTL version numbers of the target as single bytes.
 */
namespace Oscilloscope
{
    // Table 4 - Get Info Parameters
    public class TargetVersion
    {
        public byte FirmwareMajor;
        public byte FirmwareMinor;
        public byte FirmwareRevision;
        public byte BoardMajor;
        public byte BoardMinor;
        public byte RTLRevision;
    }
}

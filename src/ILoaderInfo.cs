namespace Talrelor.DALLENOR
{
    /// <summary>
    /// What a loader reports of its instrument and of the file selected for it. Checksums are hex
    /// digits.
    /// </summary>
    public interface ILoaderInfo
    {
        string IPAddress { get; }
        string InstrumentVersion { get; }
        string InstrumentChecksum { get; }
        string FileVersion { get; }
        string FileChecksum { get; }
        /// <summary>
        /// Setting it writes the new serial number to the instrument.
        /// </summary>
        string SerialNumber { get; set; }
    }
}

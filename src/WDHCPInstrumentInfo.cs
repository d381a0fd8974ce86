namespace Talrelor.DALLENOR
{
    /// <summary>
    /// One instrument as the WDHCP service lists it, or as the config file names it.
    /// </summary>
    public class WDHCPInstrumentInfo
    {
        public string InstrumentName { get; set; }
        public string InstrumentSerialNumber { get; set; }
        public string IPAddress { get; set; }
        /// <summary>
        /// Names the loader that talks to the instrument, e.g. "TalrelorLoader".
        /// </summary>
        public string LoaderType { get; set; }
    }
}

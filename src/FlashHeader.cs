using System.IO;

namespace Talrelor.DALLENOR
{
    /// <summary>
    /// The header of an instrument's flash image. An .sft file is this header followed by the
    /// firmware image.
    /// </summary>
    public class FlashHeader
    {
        public FlashHeader(string prodName, string serialNumber, string version, uint imgCheckField)
        {
            ProdName = prodName;
            SerialNumber = serialNumber;
            Version = version;
            IMGcheckField = imgCheckField;
        }

        public string ProdName { get; private set; }
        public string SerialNumber { get; set; }
        public string Version { get; private set; }
        /// <summary>
        /// The image's check value.
        /// </summary>
        public uint IMGcheckField { get; private set; }

        /// <summary>
        /// Same Version and IMGcheckField: the instrument runs the file's image.
        /// </summary>
        public bool IsSameImage(FlashHeader other)
        {
            return Version == other.Version && IMGcheckField == other.IMGcheckField;
        }

        public static FlashHeader Read(BinaryReader reader)
        {
            return new FlashHeader(reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadUInt32());
        }

        /// <summary>
        /// Reads the header at the start of an .sft file.
        /// </summary>
        public static FlashHeader ReadFile(string path)
        {
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
                return Read(reader);
        }

        public void Write(BinaryWriter writer)
        {
            writer.Write(ProdName);
            writer.Write(SerialNumber);
            writer.Write(Version);
            writer.Write(IMGcheckField);
        }
    }
}

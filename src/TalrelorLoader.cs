/*
 * Talks to one instrument over TCP. Each command opens a new connection to LoaderPort at the
 * stored address, writes the command name with a BinaryWriter, and reads the answer on the same
 * stream. ReadFlashHeader caches the instrument's header, and the instrument version, checksum and
 * serial number properties read from that cache; they give empty strings until the cache is
 * filled. FileFlashHeader is set from outside and feeds the file properties. LoadImage keeps its
 * connection in loadClient so that StopLoad, called while the transfer runs, can close it and make
 * the running write or read throw. The SerialNumber setter and VisualIdentify go through
 * sendCommand, which throws IOException when the instrument answers false.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace Talrelor.DALLENOR
{
    /// <summary>
    /// The loader of instruments whose LoaderType is "TalrelorLoader". Each command opens a TCP
    /// connection to the instrument's loader port, writes the command string and its arguments,
    /// and reads the instrument's answer.
    /// </summary>
    public class TalrelorLoader : ILoaderInfo
    {
        /// <summary>
        /// Each command opens its own connection to this port, so no connection is reused between
        /// commands.
        /// </summary>
        public const int LoaderPort = 2300;

        public const string CMD_READHEADER = "READHEADER";
        public const string CMD_IDENTIFY = "IDENTIFY";
        public const string CMD_SETSERIALNUMBER = "SETSERIALNUMBER";
        public const string CMD_LOADIMAGE = "LOADIMAGE";

        /// <summary>
        /// Image bytes are written in pieces of this size, and percentChanged is called once per
        /// piece; a 10000-byte image reports 40, 81 and 100.
        /// </summary>
        private const int BLOCK_SIZE = 4096;

        public delegate void PercentDelegate(int percent);

        private string ipAddress;
        /// <summary>
        /// The connection of the running load, closed by StopLoad.
        /// </summary>
        private TcpClient loadClient;

        public TalrelorLoader(string ipAddress)
        {
            this.ipAddress = ipAddress;
        }

        /// <summary>
        /// The header last read from the instrument.
        /// </summary>
        private FlashHeader instrumentFlashHeader;
        /// <summary>
        /// The header of the file selected for the instrument.
        /// </summary>
        public FlashHeader FileFlashHeader { get; set; }

        #region ILoaderInfo
        public string IPAddress
        {
            get { return ipAddress; }
        }
        public string InstrumentVersion
        {
            get { return instrumentFlashHeader == null ? string.Empty : instrumentFlashHeader.Version; }
        }
        public string InstrumentChecksum
        {
            // "X" formats the check value as uppercase hexadecimal without leading zeros, so 48879
            // shows as BEEF.
            get { return instrumentFlashHeader == null ? string.Empty : instrumentFlashHeader.IMGcheckField.ToString("X"); }
        }
        public string FileVersion
        {
            get { return FileFlashHeader == null ? string.Empty : FileFlashHeader.Version; }
        }
        public string FileChecksum
        {
            get { return FileFlashHeader == null ? string.Empty : FileFlashHeader.IMGcheckField.ToString("X"); }
        }
        public string SerialNumber
        {
            get { return instrumentFlashHeader == null ? string.Empty : instrumentFlashHeader.SerialNumber; }
            set
            {
                // The command goes out first; if the instrument refuses, sendCommand throws and
                // the cached header keeps its old serial number.
                sendCommand(CMD_SETSERIALNUMBER, value);
                if (instrumentFlashHeader != null)
                    instrumentFlashHeader.SerialNumber = value;
            }
        }
        #endregion ILoaderInfo

        #region Commands
        public FlashHeader ReadFlashHeader()
        {
            using (TcpClient client = new TcpClient(ipAddress, LoaderPort))
            {
                NetworkStream stream = client.GetStream();
                BinaryWriter writer = new BinaryWriter(stream);
                // BinaryWriter.Write(string) sends a length prefix followed by the UTF-8 bytes,
                // which the receiving side reads back with BinaryReader.ReadString.
                writer.Write(CMD_READHEADER);
                writer.Flush();
                instrumentFlashHeader = FlashHeader.Read(new BinaryReader(stream));
                return instrumentFlashHeader;
            }
        }

        public void VisualIdentify()
        {
            sendCommand(CMD_IDENTIFY, null);
        }

        /// <summary>
        /// Sends a whole .sft file in blocks, reporting the percent sent after each block, and
        /// returns once the instrument answers that it has stored it.
        /// </summary>
        public void LoadImage(byte[] image, PercentDelegate percentChanged)
        {
            using (TcpClient client = new TcpClient(ipAddress, LoaderPort))
            {
                // Stored before any data is sent, so StopLoad can close this connection while the
                // loop below is running.
                loadClient = client;
                NetworkStream stream = client.GetStream();
                BinaryWriter writer = new BinaryWriter(stream);
                writer.Write(CMD_LOADIMAGE);
                // The length goes out as a 4-byte int ahead of the bytes, telling the instrument
                // how many to read.
                writer.Write(image.Length);
                for (int sent = 0; sent < image.Length; )
                {
                    int count = Math.Min(BLOCK_SIZE, image.Length - sent);
                    writer.Write(image, sent, count);
                    sent += count;
                    // The long cast keeps sent * 100 from overflowing int for images above about
                    // 21 MB. An empty image skips the loop, so no percent is reported and nothing
                    // is divided by zero.
                    percentChanged((int)((long)sent * 100 / image.Length));
                }
                writer.Flush();
                // The instrument answers with a single boolean after receiving the image; a closed
                // connection makes ReadBoolean throw instead.
                if (!new BinaryReader(stream).ReadBoolean())
                    throw new IOException(string.Format("Instrument {0} did not store the image.", ipAddress));
            }
        }

        public void StopLoad()
        {
            // Copied to a local before the null check so the field is read only once.
            TcpClient client = loadClient;
            if (client != null)
                client.Close();
        }

        private void sendCommand(string command, string argument)
        {
            using (TcpClient client = new TcpClient(ipAddress, LoaderPort))
            {
                NetworkStream stream = client.GetStream();
                BinaryWriter writer = new BinaryWriter(stream);
                writer.Write(command);
                // A null argument sends the command alone, as VisualIdentify does.
                if (argument != null)
                    writer.Write(argument);
                writer.Flush();
                if (!new BinaryReader(stream).ReadBoolean())
                    throw new IOException(string.Format("Instrument {0} refused {1}.", ipAddress, command));
            }
        }
        #endregion Commands
    }
}

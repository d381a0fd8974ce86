// STAND-IN: not part of AutoLoader. The lab instruments and the WDHCP service (the DHCP server
// that hands the instruments their addresses) cannot be had here; this small program answers for
// both on this machine. Each instrument answers the TalrelorLoader commands on its own 127.0.0.x
// address, and the WDHCP port of 127.0.0.1 lists the instruments as they are now.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Serialization;

namespace Talrelor.DALLENOR.Stubs
{
    /// <summary>
    /// Simulated instruments, each given as "IP,product name,serial number,firmware version".
    /// </summary>
    public class InstrumentSimulator
    {
        private class Instrument
        {
            public WDHCPInstrumentInfo Info;
            public FlashHeader Header;
        }

        private List<Instrument> instruments = new List<Instrument>();
        private List<TcpListener> listeners = new List<TcpListener>();
        private TextWriter log;

        public InstrumentSimulator(string[] specs, TextWriter log)
        {
            this.log = TextWriter.Synchronized(log);
            foreach (string spec in specs)
            {
                string[] fields = spec.Split(',');
                Instrument instrument = new Instrument();
                instrument.Info = new WDHCPInstrumentInfo();
                instrument.Info.IPAddress = fields[0];
                instrument.Info.InstrumentName = fields[1];
                instrument.Info.InstrumentSerialNumber = fields[2];
                instrument.Info.LoaderType = "TalrelorLoader";
                instrument.Header = new FlashHeader(fields[1], fields[2], fields[3], 0);
                instruments.Add(instrument);
            }
        }

        public void Start()
        {
            foreach (Instrument instrument in instruments)
            {
                Instrument served = instrument;
                listen(IPAddress.Parse(served.Info.IPAddress), TalrelorLoader.LoaderPort, delegate(TcpClient client) { serveInstrument(served, client); });
            }
            listen(IPAddress.Loopback, LoaderUtility.WDHCPPort, serveWDHCP);
        }

        public void Stop()
        {
            foreach (TcpListener listener in listeners)
                listener.Stop();
        }

        private void listen(IPAddress address, int port, Action<TcpClient> serve)
        {
            TcpListener listener = new TcpListener(address, port);
            listener.Start();
            listeners.Add(listener);
            Thread thread = new Thread(delegate()
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        {
                            try
                            {
                                serve(client);
                            }
                            catch (Exception exc)
                            {
                                log.WriteLine("{0}: connection lost: {1}", address, exc.Message);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Stop closed the listener.
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private void serveWDHCP(TcpClient client)
        {
            List<WDHCPInstrumentInfo> list = new List<WDHCPInstrumentInfo>();
            lock (instruments)
                foreach (Instrument instrument in instruments)
                    list.Add(instrument.Info);
            new XmlSerializer(typeof(List<WDHCPInstrumentInfo>)).Serialize(client.GetStream(), list);
            log.WriteLine("WDHCP: listed {0} instruments", list.Count);
        }

        private void serveInstrument(Instrument instrument, TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            BinaryReader reader = new BinaryReader(stream);
            BinaryWriter writer = new BinaryWriter(stream);
            string ip = instrument.Info.IPAddress;
            string command = reader.ReadString();
            lock (instruments)
            {
                switch (command)
                {
                    case TalrelorLoader.CMD_READHEADER:
                        instrument.Header.Write(writer);
                        log.WriteLine("{0}: header read: {1} {2}", ip, instrument.Header.ProdName, instrument.Header.Version);
                        break;
                    case TalrelorLoader.CMD_IDENTIFY:
                        writer.Write(true);
                        log.WriteLine("{0}: identify: {1} blinks", ip, instrument.Header.ProdName);
                        break;
                    case TalrelorLoader.CMD_SETSERIALNUMBER:
                        instrument.Header.SerialNumber = reader.ReadString();
                        instrument.Info.InstrumentSerialNumber = instrument.Header.SerialNumber;
                        writer.Write(true);
                        log.WriteLine("{0}: serial number set to {1}", ip, instrument.Header.SerialNumber);
                        break;
                    case TalrelorLoader.CMD_LOADIMAGE:
                        int length = reader.ReadInt32();
                        byte[] image = reader.ReadBytes(length);
                        if (image.Length < length)
                            throw new IOException("the image was cut off");
                        FlashHeader loaded = FlashHeader.Read(new BinaryReader(new MemoryStream(image)));
                        // An image for another product is not stored; the instrument keeps its own
                        // serial number.
                        bool stored = loaded.ProdName == instrument.Header.ProdName;
                        if (stored)
                            instrument.Header = new FlashHeader(loaded.ProdName, instrument.Header.SerialNumber, loaded.Version, loaded.IMGcheckField);
                        writer.Write(stored);
                        log.WriteLine("{0}: image of {1} bytes for {2} {3} {4}", ip, image.Length, loaded.ProdName, loaded.Version, stored ? "stored" : "refused");
                        break;
                    default:
                        writer.Write(false);
                        log.WriteLine("{0}: unknown command {1}", ip, command);
                        break;
                }
            }
            writer.Flush();
        }

        public static void Main(string[] args)
        {
            InstrumentSimulator simulator = new InstrumentSimulator(args, Console.Out);
            simulator.Start();
            Console.WriteLine("Serving {0} instruments and WDHCP on port {1}; Ctrl+C stops.", args.Length, LoaderUtility.WDHCPPort);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

// Part of the stand-in for the product's server (see MapDataServer.cs): the server side of the
// client's XMLData bundle (001_MAPClient/src/MAPClient/XMLData.cs). All ints are big-endian: the
// entry count, then per entry int id (1 = the XML, zlib-deflated and named "zip"; 2 = a blob),
// short name length, name, int data length, data, then the Adler-32 of the data as decimal text
// after its short length. The XML is zlib data through the same ZOutputStream the client uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using ComponentAce.Compression.Libs.zlib;

namespace MapServer
{
    public class XMLData
    {
        public string xml;
        public Dictionary<string, byte[]> blobs = new Dictionary<string, byte[]>();

        private byte[] bytes;
        private int pos;

        public static XMLData receive(byte[] data)
        {
            XMLData xd = new XMLData();
            xd.bytes = data;
            int count = xd.readInt();
            for (int i = 0; i < count; i++)
            {
                int id = xd.readInt();
                string name = Encoding.UTF8.GetString(xd.readBytes(xd.readShort()));
                byte[] entry = xd.readBytes(xd.readInt());
                string checksum = Encoding.ASCII.GetString(xd.readBytes(xd.readShort()));
                if (checksum != adler(entry).ToString())
                {
                    throw new IOException("CRC error in blob " + name);
                }
                if (id == 1)
                {
                    xd.xml = Encoding.UTF8.GetString(inflate(entry));
                }
                else if (id == 2)
                {
                    xd.blobs[name] = entry;
                }
            }
            return xd;
        }

        public byte[] send()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter os = new BinaryWriter(ms);
            os.Write(IPAddress.HostToNetworkOrder(blobs.Count + 1));
            writeEntry(os, 1, "zip", deflate(Encoding.UTF8.GetBytes(xml)));
            foreach (string name in blobs.Keys)
            {
                writeEntry(os, 2, name, blobs[name]);
            }
            os.Flush();
            return ms.ToArray();
        }

        private static void writeEntry(BinaryWriter os, int id, string name, byte[] data)
        {
            byte[] nameBytes = Encoding.UTF8.GetBytes(name);
            byte[] checksum = Encoding.ASCII.GetBytes(adler(data).ToString());
            os.Write(IPAddress.HostToNetworkOrder(id));
            os.Write(IPAddress.HostToNetworkOrder((short)nameBytes.Length));
            os.Write(nameBytes);
            os.Write(IPAddress.HostToNetworkOrder(data.Length));
            os.Write(data);
            os.Write(IPAddress.HostToNetworkOrder((short)checksum.Length));
            os.Write(checksum);
        }

        private int readInt()
        {
            int val = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(bytes, pos));
            pos += 4;
            return val;
        }

        private short readShort()
        {
            short val = IPAddress.NetworkToHostOrder(BitConverter.ToInt16(bytes, pos));
            pos += 2;
            return val;
        }

        private byte[] readBytes(int len)
        {
            byte[] val = new byte[len];
            Array.Copy(bytes, pos, val, 0, len);
            pos += len;
            return val;
        }

        private static long adler(byte[] data)
        {
            MAPClient.Adler32 crc = new MAPClient.Adler32();
            crc.update(data);
            return crc.getValue();
        }

        public static byte[] deflate(byte[] data)
        {
            MemoryStream zipBytes = new MemoryStream();
            ZOutputStream zstrm = new ZOutputStream(zipBytes, zlibConst.Z_DEFAULT_COMPRESSION);
            zstrm.Write(data, 0, data.Length);
            zstrm.Close();
            return zipBytes.ToArray();
        }

        public static byte[] inflate(byte[] zlib)
        {
            MemoryStream outStream = new MemoryStream();
            ZOutputStream zstrm = new ZOutputStream(outStream);
            zstrm.Write(zlib, 0, zlib.Length);
            zstrm.Close();
            return outStream.ToArray();
        }
    }
}

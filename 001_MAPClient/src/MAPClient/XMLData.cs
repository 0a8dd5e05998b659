namespace MAPClient {
    using System;
    using System.IO;
    using Platform;
    using System.Text;
    using ComponentAce.Compression.Libs.zlib;
    using Bravinix.ProjectObjectModel;

    /// <summary>
    /// Holds one bundle: the XML content, sent compressed, plus named binary blobs. send writes the
    /// bundle, receive reads one, and the block methods split a serialized copy into numbered
    /// pieces sent one at a time.
    /// </summary>
    public class XMLData
    {
		public static string DEFAULT_XML_FILE_NAME = "content.xml";
		public static string DEFAULT_XML_CONTENT_TYPE = "application/zip";
		public static string DEFAULT_ZIPEED_XML_FILE_NAME = "content.xml.zip";
		public static string DEFAULT_BLOB_FILE_NAME = "image";
		public static string DEFAULT_BLOB_FILE_EXTENSION = ".jpg";
		public static string DEFAULT_BLOB_CONTENT_TYPE = ".jpg";

        /// <summary>
        /// The block size.
        /// </summary>
        private static int BLOCKSIZE = 55000;

        /// <summary>
        /// The chunk handler interface.
        /// </summary>
        public interface ChunkHandler
        {
            void handleChunk(byte[] blob, int totalChunks, int chunksRemaining);
        }

		/// <summary>
		/// The blobs.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, byte[]> blobs = new System.Collections.Generic.Dictionary<string, byte[]>();
		/// <summary>
		/// The xmlData.
		/// </summary>
		private byte[] xmlData;
		/// <summary>
		/// The next blob number.
		/// </summary>
		private int nextBlob = 1;
		/// <summary>
		/// The lengths of the blobs.
		/// </summary>
		private int blobsLength;
		/// <summary>
		/// The bytes being sent.
		/// </summary>
		private System.Collections.Generic.List<byte[]> blocks;
		/// <summary>
		/// The bytes still being sent.
		/// </summary>
		private System.Collections.Generic.List<int> blockElements;
		/// <summary>
		/// Gets the next blob name.
		/// </summary>
		/// <returns>The next blob name.</returns>
		public string getNextBlobName() {
			// Post-increment, so the first name handed out is "1", then "2"; names already in the
			// blobs dictionary are not checked.
			return (nextBlob++).ToString();
		}
		
		/// <summary>
        /// Gets the amount of data in the xml.
        /// </summary>
        public int Count
        {
            get
            {
                // Zero when no XML is set or the array is empty.
                int val = 0;
                if (this.xmlDataExists == true)
                {
                    val = this.xmlData.Length;
                }
                return val;
            }
        }

        
		/// <summary>
		/// Returns wether or not the data fed into this method equals the first X bytes of 'val'.
		/// <br></br>This swill allow you to determine wether or not this object contains the correct data.
		/// </summary>
		/// <param name="val">The value to compare this to.</param>
		/// <returns>Wether or not this equals the given value.</returns>
		public bool equals(string val) {
			if(xmlData == null) return false;
			// Compares val with a prefix of the stored bytes as long as val's own UTF-8 bytes; data
			// shorter than that cannot equal it.
			int length = Encoding.UTF8.GetByteCount(val);
			if(length > xmlData.Length) return false;
			string currData = Encoding.UTF8.GetString(xmlData, 0, length);
			return (currData == val);
		}
		/// <summary>
		/// Gets the xml String.
		/// </summary>
		/// <returns>The xml.</returns>
		public string getXml() {
            return Encoding.UTF8.GetString(xmlData, 0, xmlData.Length);
		}
        /// <summary>
        /// Gets the xml data as a MemoryStream.
        /// </summary>
        /// <returns></returns>
        public MemoryStream getXmlStream()
        {
            if (xmlDataExists)
            {
                return new MemoryStream(this.xmlData, 0, this.xmlData.Length);
            }
            // Null rather than an empty stream when no XML is held.
            return null;
        }
        /// <summary>
        /// Returns wether or not this this xmlData exists.
        /// </summary>
        public bool xmlDataExists {
            get
            {
                // An empty array counts as no XML.
                return (this.xmlData != null && xmlData.Length > 0);
            }
        }
        /// <summary>
        //Sets the xml to the given byte array.
        /// </summary>
        /// <param name="xml">The byte array to use.</param>
        public void setXml(byte[] xml) {
            this.xmlData = xml;
        }
        /// <summary>
        /// Sets the xml to the given string.
        /// </summary>
        /// <param name="xml">The string to use.</param>
        public void setXml(String xml) {
            this.xmlData = Encoding.UTF8.GetBytes(xml);
        }
        /// <summary>
        /// Returns the blobs dictionary
        /// </summary>
        /// <returns>The blobs.</returns>
        public System.Collections.Generic.Dictionary<string, byte[]> getBlobs() {
            return this.blobs;
        }
        /// <summary>
        /// Adds a blob with the name 'name' and the data 'data'.
        /// </summary>
		/// <param name="name">The name of the blob.</param>
		/// <param name="data">The data of the blob.</param>
        public void addBlob(String name, byte[] data) {
            // A name already present is replaced rather than added twice.
            this.blobs[name] = data;
            blobsLength += data.Length;
        }

        /// <summary>
        /// Retrieves the zipped xml.
        /// </summary>
        /// <returns>A byte array containing the zipped xml data.</returns>
        public byte[] getZippedXML()
        {
            MemoryStream zipBytes = new MemoryStream();
            // -1 is zlib's default compression level; passing a level makes this a deflating
            // stream.
            ZOutputStream zstrm = new ZOutputStream(zipBytes, -1);
            MemoryStream xmlis = new MemoryStream(this.xmlData);
            try
            {
                CopyStream(xmlis, zstrm);
            }
            finally
            {
                // The compressor must be closed before ToArray so its final block is written;
                // ToArray still works after the MemoryStream is closed.
                zstrm.Close();
                zipBytes.Close();
                xmlis.Close();
            }
            return zipBytes.ToArray();
        }
        /// <summary>
        /// Copy one stream to another.
        /// </summary>
        /// <param name="input">The input stream.</param>
        /// <param name="output">The output stream.</param>
        private static void CopyStream(Stream input, Stream output)
        {
            // Copies in 2000-byte pieces until Read returns 0. The output is flushed but left open
            // for the caller to close.
            byte[] buffer = new byte[2000];
            int len;
            while ((len = input.Read(buffer, 0, 2000)) > 0)
            {
                output.Write(buffer, 0, len);
            }
            output.Flush();
        }

        /// <summary>
        /// Sets the xml data to what is in the zip file.
        /// </summary>
        /// <param name="zip">A byte array containing the zipped data.</param>
        public void setXMLFromZip(byte[] zip)
        {
            setXMLFromZip(new MemoryStream(zip));
        }
        /// <summary>
        /// Sets the xml data to what is in the zip file.
        /// </summary>
        /// <param name="zipis">An stream containing the zipped data.</param>
        public void setXMLFromZip(Stream zipis)
        {
            MemoryStream outStream = new MemoryStream();
            // Without a level, ZOutputStream inflates, so writing the compressed bytes through it
            // leaves the plain XML in outStream.
            ZOutputStream zstrm = new ZOutputStream(outStream);
            try
            {
                CopyStream(zipis, zstrm);
            }
            finally
            {
                // Closed before ToArray so the inflater writes its remaining output. The caller's
                // input stream is closed here too.
                zstrm.Close();
                outStream.Close();
                zipis.Close();
            }
            this.setXml(outStream.ToArray());
        }
        /// <summary>
        /// Serializes this object to the given stream.
        /// </summary>
        /// <param name="strm">The stream to serialize to.</param>
        public void send(System.IO.Stream strm)
        {
            BinaryWriter os = null;
            try
            {
                os = new BinaryWriter(strm);
                // NetworkToHostOrder swaps bytes the same way as HostToNetworkOrder, so every int
                // and short written here goes out big-endian. This first value is the entry count:
                // the XML plus one per blob.
                os.Write(System.Net.IPAddress.NetworkToHostOrder(blobs.Count + 1));

                // write the xml info
                os.Write(System.Net.IPAddress.NetworkToHostOrder(1));//xml is sent with an id of 1
                // The XML entry is named "zip"; the short holds that name's length, 3.
                os.Write(System.Net.IPAddress.NetworkToHostOrder((short)3));
                os.Write("zip".ToCharArray());

                byte[] zippedXML = getZippedXML();

                os.Write(System.Net.IPAddress.NetworkToHostOrder(zippedXML.Length));
                os.Write(zippedXML);

                // The checksum covers the compressed bytes, not the plain XML, and is written as
                // decimal digits after their length, as ReadString reads it.
                Adler32 crc = new Adler32();
                crc.reset();
                crc.update(zippedXML);
                os.Write(System.Net.IPAddress.NetworkToHostOrder((short)crc.getValue().ToString().Length));
                os.Write(crc.getValue().ToString().ToCharArray());

                //write each of the blobs
                foreach (String name in blobs.Keys)
                {
                    byte[] blob = getBlobs()[name];

                    // Each blob entry: id 2, name length, name, data length, data, then the
                    // length of its Adler-32 as decimal text and that text.
                    os.Write(System.Net.IPAddress.NetworkToHostOrder(2));//2 for blob
                    os.Write(System.Net.IPAddress.NetworkToHostOrder((short)name.Length));
                    os.Write(name.ToCharArray());
                    os.Write(System.Net.IPAddress.NetworkToHostOrder(blob.Length));
                    os.Write(blob);

                    crc = new Adler32();
                    crc.update(blob);
                    os.Write(System.Net.IPAddress.NetworkToHostOrder((short)crc.getValue().ToString().Length));
                    os.Write(crc.getValue().ToString().ToCharArray());
                }

                os.Flush();
            }
            finally
            {
                // Closing the writer also closes strm.
                if (os != null)
                    os.Close();
            }
        }
        /// <summary>
        /// Reads a string from the reader.
        /// </summary>
        /// <param name="reader">The reader to read.</param>
        /// <returns>The string read.</returns>
        private String ReadString(BinaryReader reader)
        {
            // The length prefix is a big-endian short, so at most 32767 bytes; a negative value
            // makes ReadBlock throw.
            short length = System.Net.IPAddress.HostToNetworkOrder(reader.ReadInt16());
			byte[] valBytes = ReadBlock(reader, length);
			return Encoding.UTF8.GetString(valBytes, 0, valBytes.Length);
        }

        /// <summary>
        /// Reads up to the given number of bytes from the reader, growing the
        /// buffer only as data actually arrives.
        /// </summary>
        /// <param name="reader">The reader to read.</param>
        /// <param name="length">The number of bytes announced.</param>
        /// <returns>The bytes read.</returns>
        private static byte[] ReadBlock(BinaryReader reader, int length)
        {
            // A negative length can only come from a corrupt prefix and is rejected before
            // reading.
            if (length < 0)
                throw new IOException("Invalid block length " + length);
            // The buffer grows as bytes arrive instead of allocating the announced length up
            // front, so a huge announced length costs nothing until data shows up.
            MemoryStream buffer = new MemoryStream();
            byte[] chunk = new byte[2000];
            int remaining = length;
            while (remaining > 0)
            {
                int read = reader.Read(chunk, 0, Math.Min(chunk.Length, remaining));
                // End of stream stops the loop, and the result is then shorter than length.
                if (read <= 0)
                    break;
                buffer.Write(chunk, 0, read);
                remaining -= read;
            }
            return buffer.ToArray();
        }

        /// <summary>
        /// Sets this object to the contents of the given stream.
        /// </summary>
        /// <param name="strmin">The incoming stream.</param>
        /// <param name="handler"></param>
        public void receive(System.IO.Stream strmin, ChunkHandler handler)
        {
            BinaryReader istream = null;
            istream = new BinaryReader(strmin);
            // Entry count; zero or a negative value reads no entries.
            int numBlobs = System.Net.IPAddress.HostToNetworkOrder(istream.ReadInt32());

            for (int currBlob = numBlobs; --currBlob >= 0; )
            {
                int id = 0;
                id = System.Net.IPAddress.HostToNetworkOrder(istream.ReadInt32());
                // The name is read for every entry; for the XML entry it only appears in the error
                // message.
                String name = ReadString(istream);
                int length = System.Net.IPAddress.HostToNetworkOrder(istream.ReadInt32());
                byte[] data = ReadBlock(istream, length);
                long checksum = 0;
                try
                {
                    // A checksum that fails to parse is logged and left at 0, and the comparison
                    // below still runs.
                    checksum = long.Parse(ReadString(istream));
                }
                catch (Exception e)
                {
                    Logger.error(e.Message);
                }

                Adler32 crc = new Adler32();
                crc.update(data);
                long crcval = crc.getValue();
                // A mismatch aborts the whole receive; entries read before it stay applied.
                if (checksum != crcval)
                {
                    throw new CrcException("CRC error in blob " + name);
                }

                // Ids other than 1 and 2 are checksummed and then dropped.
                if (id == 1)
                {//our file is the zipeed xml
                    setXMLFromZip(data);
                }
                else if (id == 2)
                {//2 is a blob
                    addBlob(name, data);
                }
            }
        }
        /// <summary>
        /// Sets up the blocks and returns the chunk info.
        /// </summary>
        /// <returns>The chunk info.</returns>
        public String getChunkInfo()
        {
            // Blocks are cut on the first call and reused afterwards, so the XML and blobs must be
            // final before this or blockCount is first called.
            this.setUpBlocks();
            return "CHUNKED=TRUE";
        }

        /// <summary>
        /// Sets up the blocks sent.
        /// </summary>
        private void setUpBlocks()
        {
            // Built only once; later changes to the XML or blobs do not reach the blocks.
            if (blocks == null)
            {
                blocks = new System.Collections.Generic.List<byte[]>();
                blockElements = new System.Collections.Generic.List<int>();
                //get bytes
                MemoryStream baos = new MemoryStream();
                send(baos);
                byte[] bytes = baos.ToArray();
                byte[] block = new byte[BLOCKSIZE];
                // Every block is BLOCKSIZE bytes except the last. For 120000 serialized bytes:
                // blocks of 55000, 55000 and 10000, numbered 1, 2, 3 in blockElements.
                for (int i = 0; i < bytes.Length; i++)
                {
                    if (i % BLOCKSIZE == 0)
                    {
                        int lengthCheck = BLOCKSIZE;
                        if (bytes.Length - i < BLOCKSIZE)
                        {
                            lengthCheck = bytes.Length - i;
                        }
                        block = new byte[lengthCheck];
                        blocks.Add(block);
                        blockElements.Add(blockElements.Count + 1);
                    }
                    block[i % BLOCKSIZE] = bytes[i];
                }
            }
        }
        /// <summary>
        /// Returns how many blocks are left unsent.
        /// </summary>
        /// <returns>The amount of blocks remaining.</returns>
        public int blockCount()
        {
            // Counts blocks not yet removed by removeBlock or blockAccepted, not the total cut.
            this.setUpBlocks();
            if (blockElements != null)
            {
                return blockElements.Count;
            }
            return 0;
        }

        /// <summary>
        /// Serially sends one block. 
        /// </summary>
        /// <param name="dosin">The data to send.</param>
        /// <returns>The number of the block sent.</returns>
        public int sendBlock(Stream dosin)
        {
            BinaryWriter os = null;
            // Always sends the front entry, so the list must not be empty. Block numbers are
            // 1-based, hence the -1 index.
            int sendBlock = blockElements[0];
            byte[] currBlock = blocks[sendBlock - 1];
            try
            {
                os = new BinaryWriter(dosin);
                // Header: total block count, this block's number and its length, each big-endian,
                // then the block bytes.
                os.Write(System.Net.IPAddress.NetworkToHostOrder(blocks.Count));
                os.Write(System.Net.IPAddress.NetworkToHostOrder(sendBlock));
                os.Write(System.Net.IPAddress.NetworkToHostOrder(currBlock.Length));
                os.Write(currBlock);
                os.Flush();
            }
            finally
            {
                if (os != null)
                    os.Close();
                // The caller's stream is closed as well, so each block needs a fresh stream.
                if (dosin != null)
                    dosin.Close();
            }
            return sendBlock;
        }
        /// <summary>
        /// Removes the first block in the list, for use when resending the same data later.
        /// </summary>
        public void removeBlock()
        {
            // Drops the front entry, which is the block sendBlock would send next.
            blockElements.RemoveAt(0);
        }
        /// <summary>
        /// Removes the given block accepted, as they are sent in order.
        /// </summary>
        /// <param name="sentBlock">The number of the block to remove.</param>
        public void blockAccepted(int sentBlock)
        {
            // Blocks are accepted in the order sendBlock sends them, so the front entry is the one
            // being acknowledged.
            blockElements.RemoveAt(0);
        }
    }
}

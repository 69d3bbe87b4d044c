/*
 * Stores a sequence of byte blocks in one file as a single gzip stream, optionally encrypted with
 * TripleDES keyed from a password, followed by an unencrypted serialized footer and a 4-byte
 * footer length. The constructor opens the file at once: write mode starts a fresh footer, while
 * read mode first loads the footer from the end of the file and then reopens the file from the
 * start. In write mode callers call AddDataBlock for each block and finish with WriteAndCloseFile.
 * In read mode they call ReadDataBlock with indexes in the order the blocks were written, then
 * CloseFile. All blocks share one compressing stream, so reads go strictly forward.
 */
using System;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using selmcrmi.ImportExportSettings;

namespace DbImportExport
{
    /// <summary>
    /// Implements a compound file interface
    /// </summary>
    public class CompoundFile_v1 : ICompoundFile
    {
        private CFUtils.CFAccessMode m_mode;
        private FileStream m_stream;
        private CryptoStream m_cryptoStream;
        /// <summary>
        /// The stream that blocks are written to or read from; it wraps the crypto stream when a
        /// password is given, otherwise the file stream.
        /// </summary>
        private GZipStream m_gzStream;
        private bool m_isOpened;
        private string m_fileName;
        /// <summary>
        /// In write mode this collects one info per added block; in read mode it stays null until
        /// readFooter fills it from the file.
        /// </summary>
        private CompoundFileFooter m_footer = null;
        private string m_password;
        private bool m_useEncryption;
        /// <summary>
        /// Count of bytes before the footer, set by readFooter and used to keep the encrypted data
        /// apart from the plain footer.
        /// </summary>
        private long m_dataLength;

        /// <summary>
        /// constructor
        /// </summary>
        public CompoundFile_v1(String fileName, CFUtils.CFAccessMode mode, String password)
        {
            LANDETROLog.LogInfo("Initalizing compound file for {0}", fileName);
            
            m_footer = null;
            m_stream = null;
            m_fileName = fileName;
            m_isOpened = false;
            m_mode = mode;
            if (mode == CFUtils.CFAccessMode.Write)
            {
                m_footer = new CompoundFileFooter();
                m_footer.InstanceId = ImpExpSettingsMgr.EsmInstanceId;
            }

            m_password = password;
            // A null or empty password turns encryption off for both reading and writing.
            m_useEncryption = !string.IsNullOrEmpty(m_password);

            // Open failures are logged rather than thrown, so callers must check IsOpened after
            // construction.
            openFile();
        }

        public bool WriteAndCloseFile()
        {
            try
            {
                // Read mode has no footer to write, so this returns false and leaves the file
                // open.
                if (m_mode == CFUtils.CFAccessMode.Read) return false;
                // writeFooter closes the data streams and reopens the file for appending, so the
                // Close below ends that append stream; an exception rethrown there ends here and
                // yields false.
                writeFooter();
                m_stream.Close();
                return true;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
            return false;
        }


        public bool CloseFile()
        {
            try
            {
                m_gzStream = null;
                m_cryptoStream = null;
                // If opening failed, m_stream is null and the resulting exception makes this
                // return false.
                m_stream.Close();
                return true;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unhandled exception: {0}", ex.Message);
                return false;
            }

        }

        public CFDataBlock ReadDataBlock(int blockIndex)
        {
            // The index only selects the expected length; the bytes come from wherever the shared
            // gzip stream currently is, so blocks must be read as 0, 1, 2 and so on.
            CFDataBlockInfo blockInfo = m_footer.BlocksInfos[blockIndex];
            CFDataBlock block = new CFDataBlock();

            block.Data = new byte[blockInfo.Length];
            int offset = 0;
            // GZipStream.Read may return fewer bytes than asked, hence the loop; at end of stream
            // it stops and the rest of the buffer stays zero.
            while (offset < block.Data.Length)
            {
                int read = m_gzStream.Read(block.Data, offset, block.Data.Length - offset);
                if (read <= 0) break;
                offset += read;
            }
            return block;
        }

        public void AddDataBlock(CFDataBlock block, CFDataBlockInfo blockInfo)
        {
            // The stored length is the uncompressed size, which is exactly what ReadDataBlock
            // later pulls from the decompressor.
            blockInfo.Length = block.Data.Length;
            m_gzStream.Write(block.Data, 0, block.Data.Length);
            m_footer.BlocksInfos.Add(blockInfo);
        }

        public CompoundFileFooter Footer
        {
            get
            {
                return m_footer;
            }
        }

        public bool IsOpened
        {
            get
            {
                return m_isOpened;
            }
        }

        private void openFile()
        {
            try
            {
                FileMode fileMode; FileAccess fileAccess; CompressionMode compressionMode; 
                if (m_mode == CFUtils.CFAccessMode.Read)
                {
                    fileMode = FileMode.Open; fileAccess = FileAccess.Read; compressionMode = CompressionMode.Decompress;
                    LANDETROLog.LogInfo("Opening file in read mode");
                }
                else
                {
                    fileMode = FileMode.Create; fileAccess = FileAccess.Write; compressionMode = CompressionMode.Compress;
                    LANDETROLog.LogInfo("Opening file in write mode");
                }

                m_stream = new FileStream(m_fileName, fileMode, fileAccess);
                LANDETROLog.LogInfo("Stream created");

                if (m_mode == CFUtils.CFAccessMode.Read)
                {
                    // The footer must be read before the data streams are built, because the
                    // footer tells how long the data region is.
                    m_isOpened = readFooter();
                    m_stream.Close();
                    if (!m_isOpened)
                    {
                        // A missing or unreadable footer leaves IsOpened false and m_stream null
                        // without an exception.
                        m_stream = null;
                        return;
                    }
                    // Reopening puts the position back at the file start, where the data begins.
                    m_stream = new FileStream(m_fileName, fileMode, fileAccess);
                }

                LANDETROLog.LogInfo("Creating wrapper stream");

                if (m_useEncryption)
                {
                    Stream source = m_stream;
                    if (m_mode == CFUtils.CFAccessMode.Read)
                    {
                        // the footer after the data is not encrypted, so the decryptor reads the data alone
                        byte[] data = new byte[m_dataLength];
                        m_stream.Read(data, 0, data.Length);
                        // For example, with m_dataLength 4396 only those bytes are buffered, and
                        // the footer after them never reaches the decryptor.
                        source = new MemoryStream(data);
                    }
                    m_cryptoStream = createCryptoStream(source);
                    // Gzip sits above the crypto stream, so data is compressed before encryption
                    // on write and decrypted before decompression on read.
                    m_gzStream = new GZipStream(m_cryptoStream, compressionMode);
                }
                else
                {
                    m_gzStream = new GZipStream(m_stream, compressionMode);
                }

                m_isOpened = true;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
                m_stream = null;
            }

        }

        private bool readFooter()
        {
            if (m_footer == null)
            {
                try
                {
                    //now open file and read footer
                    LANDETROLog.LogInfo("Reading size");
                    byte[] sizeRaw = new byte[4];
                    // The last 4 bytes of the file hold the footer length as an Int32 in
                    // BitConverter's byte order.
                    m_stream.Seek(m_stream.Length - 4, SeekOrigin.Begin);
                    m_stream.Read(sizeRaw, 0, 4);

                    LANDETROLog.LogInfo("Size readed, reading data");
                    long size = (long)BitConverter.ToInt32(sizeRaw, 0);
                    byte[] footerRaw = new byte[size];
                    // For a 5000-byte file with a 600-byte footer, data is bytes 0 to 4395, the
                    // footer 4396 to 4995 and the length 4996 to 4999.
                    m_dataLength = m_stream.Length - size - 4;
                    m_stream.Seek(m_dataLength, SeekOrigin.Begin);
                    m_stream.Read(footerRaw, 0, footerRaw.Length);

                    LANDETROLog.LogInfo("Data reader, parsing");

                    BinaryFormatter formatter = new BinaryFormatter();
                    // The binder decides which types the formatter binds to while rebuilding the
                    // footer.
                    formatter.Binder = new FooterBinder();
                    MemoryStream buffStream = new MemoryStream(footerRaw);
                    m_footer = (CompoundFileFooter)formatter.Deserialize(buffStream);

                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
                }
            }
            // Any exception above leaves m_footer null, so the result is false; if a footer was
            // already set, nothing is read and the result is true.
            return (null != m_footer);
        }

        private void writeFooter()
        {
            try
            {
                // Closing order matters: gzip first so its final compressed bytes reach the next
                // stream, then the crypto stream so its last padded block is written, then the
                // file.
                m_gzStream.Close();
                if (m_useEncryption) m_cryptoStream.Close();
                m_stream.Close();
                // Append mode places the footer directly after all data already written.
                m_stream = new FileStream(m_fileName, FileMode.Append);
                BinaryFormatter formatter = new BinaryFormatter();
                MemoryStream buffStream = new MemoryStream();
                formatter.Serialize(buffStream, m_footer);
                byte[] footerRaw = buffStream.GetBuffer();
                byte[] sizeRaw = BitConverter.GetBytes(footerRaw.Length);
                m_stream.Write(footerRaw, 0, footerRaw.Length);
                // The length goes last so a reader can find the footer by counting back from the
                // file end.
                m_stream.Write(sizeRaw, 0, sizeRaw.Length);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
                throw;
            }
        }

        private CryptoStream createCryptoStream(Stream stream)
        {
            CryptoStream cryptoStream = null;
            try
            {
                UnicodeEncoding unicodeEncoding = new UnicodeEncoding();
                TripleDES tripleDESAlgorithm = TripleDES.Create();

                ICryptoTransform transform;
                CryptoStreamMode cryptoStreamMode;

                // keySize / 16 is 12 in integer division, so the password is cut or space-padded
                // to 12 characters, which UTF-16 turns into 24 key bytes; "secret" becomes
                // "secret" plus six spaces.
                int keySize = 196;
                if (m_password.Length > (keySize / 16))
                {
                    m_password = m_password.Substring(0, (keySize / 16)); ;
                }
                else
                    while (m_password.Length < (keySize / 16))
                        m_password += " ";


                byte[] vector = unicodeEncoding.GetBytes("01234567");
                byte[] key = unicodeEncoding.GetBytes(m_password);
                // Bytes 1 to 11 get their index ORed in; for "secret", key[1] goes from 0x00 to
                // 0x01 and key[2] from 0x65 to 0x67, while key[0] is untouched.
                for (byte i = 1; i < (keySize / 16); i++) key[i] = (byte)(key[i] | (byte)i);

                //create stream depending on operation.
                if (m_mode == CFUtils.CFAccessMode.Read)
                {
                    cryptoStreamMode = CryptoStreamMode.Read;
                    transform = tripleDESAlgorithm.CreateDecryptor(key, vector);
                }
                else
                {
                    cryptoStreamMode = CryptoStreamMode.Write;
                    transform = tripleDESAlgorithm.CreateEncryptor(key, vector);
                }
                cryptoStream = new CryptoStream(stream, transform, cryptoStreamMode);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }

            // On failure this returns null, and the GZipStream constructor then throws on the null
            // stream, which openFile catches.
            return cryptoStream;
        }


    }
}

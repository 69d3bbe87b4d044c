using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using selmcrmi.ImportExportSettings;
using GarreNo;

namespace DbImportExport
{
    /// <summary>
    /// Class that implements a compound file in a way that the file can have any number
    /// of blocks in it, and that each block is associated to a category.
    /// This way, we can have several categories of data in the same file, and filter when
    /// reading it.
    /// </summary>
    public class CompoundFile
    {
        public enum CFAccessMode
        {
            Read,
            Write
        }

        private CFAccessMode m_mode;
        private FileStream m_stream;
        private CryptoStream m_cryptoStream;
        private GZipStream m_gzStream;
        private bool m_isOpened;
        private string m_fileName;
        private CompoundFileFooter m_footer;
        private string m_password;
        private bool m_useEncryption;
        private ImpExpJob m_job;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fileName">Name of the file to be opened</param>
        /// <param name="mode">CompoundFile.CFAccessMode.Read / CompoundFile.CFAccessMode.Write</param>
        public CompoundFile(string fileName, CFAccessMode mode, ImpExpJob job)
        {
            m_footer = null;
            m_stream = null;
            m_fileName = fileName;
            m_isOpened = false;
            m_mode = mode;
            if( CFAccessMode.Write == m_mode ) {
				m_footer = new CompoundFileFooter();
				m_footer.InstanceId = ImpExpSettingsMgr.EsmInstanceId;
            }
            m_password = job.Password;
            m_job = job;
            m_useEncryption = !string.IsNullOrEmpty(m_password);
            openFile();
        }

        /// <summary>
        /// Takes care of writing the footer at the end of the file, and closing it.
        /// </summary>
        public bool WriteAndCloseFile()
        {
            try {
                if( m_mode == CFAccessMode.Read ) {
					return false;
                }
                writeFooter();
                m_stream.Close();
            return true;
            } catch( Exception e ) {
           		GarreNo.LANDETROLog.LogError( "Unexpected exception: {0}", e.Message );
           		return false;
            }
		}

        /// <summary>
        /// Handles closing the file, without tacking care of anything other than the
        /// closing process.
        /// </summary>
        /// <returns></returns>
        public bool CloseFile()
        {
            try {
				m_gzStream = null;
				m_cryptoStream = null;
				m_stream.Close();   
			return true;
            } catch( Exception e ) {
            	GarreNo.LANDETROLog.LogError( "Unhandled exception: {0}", e.Message );
            	return false;
            }
        }

        /// <summary>
        /// Reads a block in a compound file
        /// </summary>
        /// <param name="blockIndex">Index of the block to be read</param>
        /// <returns></returns>
        public CFDataBlock ReadDataBlock(int blockIndex)
        {
            CFDataBlockInfo blockInfo = m_footer.BlocksInfos[blockIndex];
            CFDataBlock block = new CFDataBlock();
            block.Data = new byte[blockInfo.Length];
            int offset = 0;
            while (offset < (int)blockInfo.Length) {
                int read = m_gzStream.Read(block.Data, offset, (int)blockInfo.Length - offset);
                if (read <= 0)
                    break;
                offset += read;
            }
            return block;
        }

        /// <summary>
        /// Tacks care of adding a block in the compound file.
        /// </summary>
        /// <param name="block">Block to add</param>
        /// <param name="blockInfo">Associated description of the block</param>
        public void AddDataBlock(CFDataBlock block, CFDataBlockInfo blockInfo)
        {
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

        /// <summary>
        /// Handles opening the file, taking care of calling readFooter() if needed.
        /// </summary>
        private void openFile()
        {
            FileMode fileMode;
            FileAccess fileAccess;
            CompressionMode compressionMode;
            if( m_mode == CFAccessMode.Read ) {
            	fileMode = FileMode.Open;
            	fileAccess = FileAccess.Read;
            	compressionMode = CompressionMode.Decompress;
            } else {
            	fileMode = FileMode.OpenOrCreate;
            	fileAccess = FileAccess.Write;
            	compressionMode = CompressionMode.Compress;
            }
            try {
	            m_stream = new FileStream(m_fileName, fileMode, fileAccess);
	            if( m_mode == CFAccessMode.Read ) {
	                m_isOpened = readFooter();
	                m_stream.Close();
	                m_stream = new FileStream(m_fileName, fileMode, fileAccess);
	            }
	            if( m_useEncryption ) {
	                m_cryptoStream = createCryptoStream(m_stream);
	                m_gzStream = new GZipStream(m_cryptoStream, compressionMode);
	            } else {
	                m_gzStream = new GZipStream(m_stream, compressionMode);
	            }
	            m_isOpened = (null != m_footer);
            } catch( Exception e ) {
            	GarreNo.LANDETROLog.LogError( "Unexpected exception: {0}", e.Message );
	            m_stream = null;
            }
        }

        /// <summary>
        /// Takes care of reading the footer, and parsing it.
        /// </summary>
        /// <returns></returns>
        private bool readFooter()
        {
            if (m_footer == null) {
                try {
                    LANDETROLog.LogInfo( "Reading size" );	
		            byte[] size = new byte[4];
		            m_stream.Seek(m_stream.Length - 4, SeekOrigin.Begin);
		            m_stream.Read(size, 0, 4);
		            LANDETROLog.LogInfo( "Size readed, reading data" );
                    
                    long length = BitConverter.ToInt32(size, 0);
		            byte[] data = new byte[length];
		            m_stream.Seek(m_stream.Length - length - 4, SeekOrigin.Begin);
		            m_stream.Read(data, 0, data.Length);
		            LANDETROLog.LogInfo( "Data reader, parsing" );

		            BinaryFormatter bf = new BinaryFormatter();
		            bf.Binder = new FooterBinder();
		            MemoryStream ms = new MemoryStream(data);
		            m_footer = (CompoundFileFooter)bf.Deserialize(ms);
		        } catch(Exception e) {
		           	GarreNo.LANDETROLog.LogError( "Unexpected exception: {0}", e.Message );
		        }
            }
            return (null != m_footer);
        }

        /// <summary>
        /// Takes care of writing the Footer in the file, and serializing it.
        /// </summary>
        private void writeFooter()
        {
            try {
	            m_gzStream.Close();
	            if( m_useEncryption ) {
	                m_cryptoStream.Close();
	            }
	            m_stream.Close();
	
	            m_stream = new FileStream(m_fileName, FileMode.Append);
	            BinaryFormatter bf = new BinaryFormatter();
	            MemoryStream ms = new MemoryStream();
	            bf.Serialize(ms, m_footer);
	            byte[] data = ms.GetBuffer();
	            byte[] dataLength = BitConverter.GetBytes(data.Length);
	            m_stream.Write(data, 0, data.Length);
	            m_stream.Write(dataLength, 0, dataLength.Length);
	        } catch(Exception e) {
	        	GarreNo.LANDETROLog.LogError( "Unexpected exception: {0}", e.Message );
	        	throw;
	        }
        }

        /// <summary>
        /// Handles creation of a CryptoStream when encryption is enabled
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private CryptoStream createCryptoStream(FileStream stream)
        {
            CryptoStream cstream = null;
            try {
	            UnicodeEncoding ue = new UnicodeEncoding();
	            byte[] key = ue.GetBytes("01234567");
	
	            if (m_password.Length > 16)
	                m_password = m_password.Substring(0, 16);
	            
	            while (m_password.Length < 16)
	                m_password = m_password + " ";
	
	            byte[] bytes = ue.GetBytes(m_password);
	
	            Rijndael rijndael = Rijndael.Create();
	            ICryptoTransform transform;
	            CryptoStreamMode mode;
	            if (m_mode == CFAccessMode.Read) {
	                mode = CryptoStreamMode.Read;
	                transform = rijndael.CreateDecryptor(bytes, key);
	            } else {
	                mode = CryptoStreamMode.Write;
	                transform = rijndael.CreateEncryptor(bytes, key);
	            }
	            
	            cstream = new CryptoStream(stream, transform, mode);
	        } catch( Exception e ) {
	        	GarreNo.LANDETROLog.LogError( "Unexpected exception: {0}", e.Message );
	        }
            return cstream;
        }

        /// <summary>
        /// Generates the filename depending on the instance, the job and the given date range.
        /// </summary>
        /// <returns></returns>
        public string GenerateFileName(DateRange range)
        {
        	string fileName = "";
        	try {
		        if (range.Start == DateTime.MaxValue)
		            range.Start = DateTime.Now;
		        if (range.Stop == DateTime.MinValue)
		            range.Stop = DateTime.Now;
		        fileName =
		                   string.Format(
		                       "{0}_{1}_{2}_{3}_{4}.exp",
		                       ImpExpSettingsMgr.EsmInstanceId,
		                       m_job.Id.GetHashCode().ToString("X"),
		                       range.Start.ToString("yyyy-MM-dd"),
		                       range.Stop.ToString("yyyy-MM-dd"),
		                       DateTime.Now.ToString("yyyyMMddHHmmss"));
	        } catch( Exception e ) {
	        	GarreNo.LANDETROLog.LogError( "Unexpected exception: {0}", e.Message );
	        }
            return fileName;
        }
    }
}

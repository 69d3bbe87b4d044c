/*
 * Writes comma-separated log lines to a file next to the program, rotating it into gzip backups
 * once it passes a size limit. A static constructor reads an XML settings file, opens the log and
 * sets up a small ring buffer of recent lines. While debug logging is enabled every entry is
 * written straight away; when it is disabled, warnings and information go only into the ring
 * buffer, and an error first writes that buffer out so the lines leading up to it reach the file.
 * Writes to the stream are serialized on a single lock object, and the ring buffer is locked
 * separately.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Xml;
using System.Reflection;
using System.Diagnostics;

namespace GarreNo
{
	/// <summary>
	/// Fixed-size ring of lines where the oldest line is overwritten once the ring is full; a
	/// startIdx of -1 marks it as empty.
	/// </summary>
	internal class StringBuffer
	{
		private string[] buffer;
		private int startIdx;
		private int endIdx;
		public StringBuffer(int size)
		{
			BufferSize = size;
			startIdx = -1;
			endIdx = 0;
		}

		public int BufferSize
		{
			get { return buffer.Length; }
			set { buffer = new string[value]; Initialize(); }
		}

		private void Initialize()
		{
			startIdx = -1;
			endIdx = 0;
		}

		/// <summary>
		/// When endIdx catches up with startIdx, the ring is full and startIdx moves on. With size
		/// 3, adding a, b, c, d leaves [d, b, c] with startIdx 2 and endIdx 1.
		/// </summary>
		public void AddString( string s )
		{
			buffer[ endIdx++ ] = s;
			if ( endIdx == buffer.Length )
			{
				endIdx = 0;
			}
			if ( endIdx == startIdx )
			{
				startIdx++;
				if ( startIdx == buffer.Length )
					startIdx = 0;
			}
			if ( startIdx == -1 )
				startIdx = 0;
		}

		/// <summary>
		/// Returns the buffered lines oldest first, each followed by "\n", and empties the ring so
		/// the same lines are not returned twice. In the wrapped case the first loop starts one
		/// slot before startIdx; for the size 3 example above it reads b, c and then d.
		/// </summary>
		public string GetBuffer()
		{
			if ( startIdx == -1 )
			{
				return "";
			}
			else
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				int i;
				if ( startIdx < endIdx )
				{
					for ( i = startIdx; i < endIdx; i++ )
					{
						sb.Append( buffer[ i ] + "\n" );
					}
				}
				else
				{
					for ( i = startIdx - 1; i < buffer.Length; i++ )
					{
						sb.Append( buffer[ i ] + "\n" );
					}
					for ( i = 0; i < endIdx; i++ )
					{
						sb.Append( buffer[ i ] + "\n" );
					}
				}

				Initialize();
				return sb.ToString();
			}
		}
	}

	/// <summary>
	/// Code maps every alias to one of the three base values, so (int) of any member is 0, 1 or 2
	/// and can index logTypeNames.
	/// </summary>
	public enum LANDETROLogType
	{
		gfilogError,
		gfilogWarning,
		gfilogInformation,
		// Names the other versions of the callers use, each on the level it means.
		Error = gfilogError, error = gfilogError, errorLog = gfilogError, Exception = gfilogError,
		eException = gfilogError, Fatal = gfilogError, gfe = gfilogError,
		Warning = gfilogWarning,
		Info = gfilogInformation, debug = gfilogInformation, debugging = gfilogInformation, None = gfilogInformation
	}


	public class LANDETROLog
	{
		private const string LOG_FILE_TITLE = "Date, Time,  Milliseconds, Log Level,  Process ID,  Thread ID,  Event Type,  Source, Class, Method, Description\n\n";
		private const string CrmiIniFile = "crmiini.xml";
		private const int defaultBufferSize = 300;

		private static FileStream fileStream = null;
		private static StreamWriter listener = null;
		private static string debugFolder = "";
		private static string[] logTypeNames;

		private static int currentProcessId;
		private static StringBuffer buffer;
		private static readonly object listenerLock = new object();

		private static int maxFileSize = 5242880; // 5 MB
		private static int maxBackupFiles = 5;
		private static string logFile = null;
		/// <summary>
		/// Debug is on by default, so everything is logged unless the settings file turns it off.
		/// </summary>
		private static bool isDebugEnabled = true, logStackTraceOnErrors = true, useBufferWhenDebugIsDisabled = true;

		public static int MaxFileSize
		{
			get { return maxFileSize; }
			set { maxFileSize = value; }
		}
		/// <summary>
		/// Resolved once and cached. It defaults to "DebugLogs\Log.csv", or uses the configured
		/// folder with "log" plus the process module name minus ".exe". If the name has no ".exe",
		/// Remove throws and the extension is kept. Setting it after startup does not move the open
		/// stream; the new path is used when the file is next rotated.
		/// </summary>
		public static string LogFile
		{
			get
			{
				if ( logFile == null )
				{
					string debugDir = "DebugLogs", debugFile = "Log.csv";
					try
					{
						if ( debugFolder.Length > 0 )
							debugDir = debugFolder;
					}
					catch {}
					try
					{
						debugFile = "log" + Process.GetCurrentProcess().MainModule.ModuleName;
						debugFile = debugFile.Remove( debugFile.IndexOf( ".exe" ), 4 );
					}
					catch {}
					logFile = debugDir + "\\" + debugFile + ".csv";
				}
				return logFile;
			}
			set { logFile = value; }
		}
		/// <summary>
		/// This is an instance property, so it needs an object even though it sets the shared
		/// static field.
		/// </summary>
		public int MaxBackupFiles
		{
			get { return maxBackupFiles; }
			set { maxBackupFiles = value; }
		}

		public static bool IsDebugEnabled
		{
			get { return isDebugEnabled; }
			set { isDebugEnabled = value; }
		}
		public static bool LogStackTraceOnErrors
		{
			get { return logStackTraceOnErrors; }
			set { logStackTraceOnErrors = value; }
		}
		public static bool UseBufferWhenDebugIsDisabled
		{
			get { return useBufferWhenDebugIsDisabled; }
			set { useBufferWhenDebugIsDisabled = value; }
		}

		/// <summary>
		/// Replacing the array drops any lines that are still buffered.
		/// </summary>
		public static int BufferSize
		{
			get { return buffer.BufferSize; }
			set
			{
				lock ( buffer )
				{
					buffer.BufferSize = value;
				}
			}
		}

		/// <summary>
		/// LoadDebugInfo must run before InitializeLogFile, because the log path reads the
		/// configured debug folder.
		/// </summary>
		static LANDETROLog()
		{
			LoadDebugInfo();
			currentProcessId = Process.GetCurrentProcess().Id;
			logTypeNames = new string[] { "error", "warning", "information" };
			buffer = new StringBuffer( defaultBufferSize );

			InitializeLogFile();
		}

		/// <summary>
		/// The column header is written only when the file is new; an existing file is appended to.
		/// If opening fails, for example because the folder does not exist, listener stays null and
		/// later writes fall back to Trace.
		/// </summary>
		private static void InitializeLogFile()
		{
			try
			{
				if ( !File.Exists( LogFile ) )
				{
					fileStream = new FileStream( LogFile, FileMode.CreateNew );
					listener = new StreamWriter( fileStream );
					listener.AutoFlush = true;
					listener.Write( LOG_FILE_TITLE );
				}
				else
				{
					fileStream = new FileStream( LogFile, FileMode.Append );
					listener = new StreamWriter( fileStream );
					listener.AutoFlush = true;
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine("Module: " + Process.GetCurrentProcess().MainModule.ModuleName + " Exception " + e.Message);
				listener = null;
			}
		}

		public static void InitializeLogging()
		{
		}

		private static void LoadDebugInfo()
		{
			// The settings file is looked for in the folder of this assembly, and %HOME_FOLDER% in
			// the folder setting expands to that same folder.
			string binPath = Path.GetDirectoryName( Assembly.GetAssembly( typeof( LANDETROLog ) ).Location );
			if ( File.Exists( binPath + "\\" + CrmiIniFile ) )
			{
				XmlDocument doc = new XmlDocument();
				// Stops the document from fetching external DTDs or entities while it loads.
				doc.XmlResolver = null;
				try
				{
					doc.Load( binPath + "\\" + CrmiIniFile );
					XmlNode folderNode = doc.SelectSingleNode( "Initialization/DebugFolder" );
					XmlNode debugNode = doc.SelectSingleNode( "Initialization/Debug" );
					if ( folderNode != null )
					{
						debugFolder = folderNode.InnerText;
						debugFolder = debugFolder.Replace( "%HOME_FOLDER%", binPath );
					}
					if ( debugNode != null)
					{
						// Only the exact text "1" enables debug; any other value disables it.
						isDebugEnabled = (debugNode.InnerText == "1");
					}
				}
				catch (Exception e)
				{
					Trace.WriteLine("Failed to load debug info " + e.Message);
				}
			}
		}

		/// <summary>
		/// Message is a composite format string, so literal braces in it must be doubled. Errors
		/// are always written; other levels are written only while debug is enabled, and are
		/// otherwise buffered if buffering is allowed.
		/// </summary>
		public static void LogEntry( LANDETROLogType logType, string message, params object[] param )
		{
			if ( isDebugEnabled || logType == LANDETROLogType.gfilogError )
			{
				if ( !isDebugEnabled && useBufferWhenDebugIsDisabled )
				{
					FlushBuffer();
				}
				LogEntryEx( logType, string.Format( message, param ) );
			}
			else
			{
				if ( useBufferWhenDebugIsDisabled )
					AddLineToBuffer( logType, string.Format( message, param ) );
			}
		}
		public static void LogError( string message, params object[] param )
		{
			if ( !isDebugEnabled && useBufferWhenDebugIsDisabled )
				FlushBuffer();
			LogEntryEx( LANDETROLogType.gfilogError, string.Format( message, param ) );
		}
		public static void LogWarning( string message, params object[] param )
		{
			if ( isDebugEnabled )
				LogEntryEx( LANDETROLogType.gfilogWarning, string.Format( message, param ) );
			else
			{
				if ( useBufferWhenDebugIsDisabled )
					AddLineToBuffer( LANDETROLogType.gfilogWarning, string.Format( message, param ) );
			}
		}
		public static void LogInfo( string message, params object[] param )
		{
			if ( isDebugEnabled )
				LogEntryEx( LANDETROLogType.gfilogInformation, string.Format( message, param ) );
			else
			{
				if ( useBufferWhenDebugIsDisabled )
					AddLineToBuffer( LANDETROLogType.gfilogInformation, string.Format( message, param ) );
			}
		}

		public static void LogException( Exception ex )
		{
			if ( !isDebugEnabled && useBufferWhenDebugIsDisabled )
				FlushBuffer();
			// The exception's ToString output is logged, which includes its stack trace.
			LogEntryEx( LANDETROLogType.gfilogError, "Exception: " + ex );
		}
		public static void LogExceptionAsWarning( Exception ex )
		{
			if ( isDebugEnabled )
				LogEntryEx( LANDETROLogType.gfilogWarning, "Exception: " + ex );
			else if ( useBufferWhenDebugIsDisabled )
				AddLineToBuffer( LANDETROLogType.gfilogWarning, "Exception: " + ex );
		}

		/// <summary>
		/// Stack frame 2 skips this method and the public Log method, so the source, class and
		/// method columns name the code that called the logger. The size check is made outside the
		/// lock, and BackupLogFile checks it again under the lock. If no file could be opened,
		/// fileStream is null, the access throws and the message goes to Trace instead.
		/// </summary>
		private static void LogEntryEx( LANDETROLogType logType, string message )
		{
			try
			{
				if ( fileStream.Length > MaxFileSize )
				{
					BackupLogFile();
				}
				lock ( listenerLock )
				{
					MethodBase mb = new StackFrame( 2 ).GetMethod();
					string module = mb.ReflectedType.Assembly.FullName;
					module = module.Substring( 0, module.IndexOf( "," ) );

					listener.WriteLine( "{0}, {1}, {2}, {3}, {4:x}, {5:x}, {6}, {7}, {8}, {9}, {10}",
						DateTime.Now.ToString( "yyyy-MM-dd" ),
						DateTime.Now.ToString( "HH:mm:ss" ),
						DateTime.Now.Millisecond,
						(int)logType,
						currentProcessId,
						AppDomain.GetCurrentThreadId(),
						logTypeNames[ (int)logType ],
						module,
						mb.ReflectedType.Name,
						mb.Name,
						message );
					if ( ( logType == LANDETROLogType.gfilogError ) && logStackTraceOnErrors )
					{
						// The listing also starts two frames up, so the logger's own frames are
						// left out.
						StackTrace st = new StackTrace( 2 );
						listener.WriteLine( "Call Stack listing:" );
						string stackData = st.ToString();
						listener.Write( stackData );
					}
				}
			}
			catch 
			{
                // If the log fails, write out to the Trace file in VS debug output view.
				System.Diagnostics.Trace.WriteLine(message);
			}
		}

		/// <summary>
		/// Closes the log, compresses it into a backup slot, deletes it and reopens a fresh file
		/// with a header. The finally block reopens the file even if the copy fails.
		/// </summary>
		private static void BackupLogFile()
		{
			try
			{
				lock ( listenerLock )
				{
					FileInfo ld = new FileInfo( LogFile );
					if ( ld.Length > MaxFileSize )
					{
						Uninitialize();

						try
						{
							string nextFile = GetNextBackupFile();
							if ( nextFile.Length > 0 )
							{
								// copy the log file to the a backup file with zip compression
								ZipFile( LogFile, nextFile );
							}
							File.Delete( LogFile );
						}
						finally
						{
							InitializeLogFile();
						}
					}
				}
			}
			catch {}
		}

		/// <summary>
		/// An existing destination gets another gzip member appended rather than being replaced, so
		/// one backup can hold several rotated logs. If compression fails, the file is copied
		/// uncompressed and overwrites the destination.
		/// </summary>
		private static void ZipFile( string source, string destination )
		{
			try
			{
				// buffer for moving the bytes
				byte[] buffer;

				// read the source file
				FileStream fs = new FileStream( source, FileMode.Open, FileAccess.Read, FileShare.Read );
				buffer = new byte[ fs.Length ];
				fs.Read( buffer, 0, buffer.Length );

				FileStream destStream;
				// setup the desitination for append if it exists, create for Zipped file
				if ( File.Exists( destination ) )
				{
					destStream = new FileStream( destination, FileMode.Append, FileAccess.Write );
				}
				else
				{
					destStream = new FileStream( destination, FileMode.Create, FileAccess.Write );
				}
				GZipStream zipStream = new GZipStream( destStream, CompressionMode.Compress, true );

				// copy the source file into the GZip
				zipStream.Write( buffer, 0, buffer.Length );

				fs.Close();
				zipStream.Close();
				destStream.Close();
			}
			catch
			{
				// try to do the copy without the ZIP compression
				try
				{
					File.Copy(source, destination, true);
				}
				catch
				{
					// do nothing, can't zip and can't copy
				}
			}
		}

		/// <summary>
		/// Scans slots name_1 to name_N and uses the first one that is missing or smaller than
		/// MaxFileSize. If all slots are full, it takes the slot after the one with the latest
		/// write time, wrapping from N back to 1, and deletes it. With N = 5 and slot 3 written
		/// last, slot 4 is used.
		/// </summary>
		private static string GetNextBackupFile()
		{
			string backupFile = "";
			string dir = Path.GetDirectoryName( LogFile );
			string name = Path.GetFileNameWithoutExtension( LogFile );
			DateTime oldest = new DateTime();
			int oldestFileNo = -1;
			for ( int i = 1; i <= maxBackupFiles; i++ )
			{
				string bakFile = String.Format( "{0}\\{1}_{2}.bak.gz", dir, name, i );
				if ( File.Exists( bakFile ) )
				{
					FileInfo bf = new FileInfo( bakFile );
					if ( bf.Length < MaxFileSize )
					{
						backupFile = bakFile;
						oldestFileNo = -1;
						break;
					}
					if ( bf.LastWriteTimeUtc > oldest )
					{
						oldestFileNo = i;
						oldest = bf.LastWriteTimeUtc;
					}
				}
				else
				{
					backupFile = bakFile;
					oldestFileNo = -1;
					break;
				}
			}

			// if the maxBackUpFiles is reached then overwrite the oldest file
			if ( oldestFileNo != -1 )
			{
				//if on the last item, write up
				if ( oldestFileNo + 1 > maxBackupFiles )
					oldestFileNo = 1;
				else
					oldestFileNo++;

				string bakFile = String.Format( "{0}\\{1}_{2}.bak.gz", dir, name, oldestFileNo );
				try
				{
					File.Delete( bakFile );
				}
				catch{}
				backupFile = bakFile;
			}
			return backupFile;
		}

		private static void Uninitialize()
		{
			if ( listener != null )
			{
				listener.Close();
				listener = null;
			}
			if ( fileStream != null )
			{
				fileStream.Close();
				fileStream = null;
			}
		}

		/// <summary>
		/// Buffered lines use the same columns as file lines, but source, class and method are left
		/// blank because no stack walk is made here.
		/// </summary>
		private static void AddLineToBuffer( LANDETROLogType logType, string message )
		{
			lock ( buffer )
			{
				buffer.AddString(
					string.Format( "{0}, {1}, {2}, {3}, {4:x}, {5:x}, {6}, {7}, {8}, {9}, {10}",
					DateTime.Now.ToString( "yyyy-MM-dd" ),
					DateTime.Now.ToString( "HH:mm:ss" ),
					DateTime.Now.Millisecond,
					(int)logType,
					currentProcessId,
					AppDomain.GetCurrentThreadId(),
					logTypeNames[ (int)logType ],
					" ",
					" ",
					" ",
					message )
					);
			}
		}

		/// <summary>
		/// The buffer is copied and cleared under its own lock, then written under the listener
		/// lock, so the two locks are never held together. Errors are swallowed, and the lines
		/// already taken from the buffer are lost.
		/// </summary>
		private static void FlushBuffer()
		{
			try
			{
				string b = "";
				lock ( buffer )
				{
					b = buffer.GetBuffer();
				}
				if ( b.Length > 0 )
				{
					if ( fileStream.Length > MaxFileSize )
					{
						BackupLogFile();
					}
					lock ( listenerLock )
					{
						listener.WriteLine( b );
					}
				}
			}
			catch {}
		}
	}
}

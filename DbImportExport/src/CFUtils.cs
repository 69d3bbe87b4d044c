/*
 * Builds export file names, writes and reads the 32-byte compound file header, and opens a file
 * through the ICompoundFile implementation matching its version. The header is 16 signature bytes,
 * one version byte at offset 16, then zero padding. OpenFile in Read mode reads the version byte
 * and picks CompoundFile_v1 or CompoundFile_v2. In Write mode it first writes a version-2 header
 * and then opens CompoundFile_v2. Failures are logged and swallowed, so callers see an empty name,
 * version 1 or null instead of exceptions.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Security.Cryptography;
using selmcrmi.ImportExportSettings;

namespace DbImportExport
{
    public static class CFUtils
    {
        /// <summary>
        /// Padding after the version byte is HEADER_LEN - SIGNATURE_LEN - VERSION_LEN = 32 - 16 - 1
        /// = 15 zero bytes.
        /// </summary>
        public static int HEADER_LEN = 32;
        public static byte[] SIGNATURE = new byte[] {0x92,0xEF,0x47,0xE2,0xE8,0xDB,0x4A,0x0D,0xB1,0xE0,0xDC,0xC0,0x30,0xCE,0x14,0x3D};
        public static int SIGNATURE_LEN = 16;
        public static int VERSION_OFFSET = 16;
        public static int VERSION_LEN = 1;

        public enum CFAccessMode
        {
            Read,
            Write
        }

        /// <summary>
        /// Joins the instance id, the job id hash in hex, start and stop as yyyy-MM-dd, the current
        /// time as yyyyMMddHHmmss and the index with underscores, then adds .exp. A hash of 255
        /// gives "FF" and a hash of -1 gives "FFFFFFFF".
        /// </summary>
        public static string GenerateFileName(DateRange range, int index, Guid jobId)
        {
            string fileName = "";
            try
            {
                //assertions
                if (range.Start == DateTime.MaxValue) range.Start = DateTime.Now;
                // MaxValue and MinValue are the unset defaults from the DateRange constructor.
                // They are replaced by the current time on the caller's own DateRange object,
                // since it is passed by reference.
                if (range.Stop == DateTime.MinValue) range.Stop = DateTime.Now;
                fileName = string.Format("{0}_{1}_{2}_{3}_{4}_{5}.exp", ImpExpSettingsMgr.EsmInstanceId, jobId.GetHashCode().ToString("X"), range.Start.ToString("yyyy-MM-dd"), 
                    range.Stop.ToString("yyyy-MM-dd"), DateTime.Now.ToString("yyyyMMddHHmmss"), index);

            }
            catch (Exception ex)
            {
                // On any exception the empty string is returned.
                LANDETROLog.LogError("Unexpected exception: {0}",ex.Message);
            }
            return fileName;
        }

        /// <summary>
        /// Writes the head of the file
        /// </summary>
        public static void WriteHeader(string fileName)
        {
            // OpenOrCreate writes over the first 32 bytes of an existing file and does not
            // truncate it.
            try
            {
                using (FileStream stream = new FileStream(fileName, FileMode.OpenOrCreate))
                {
                    //write signature
                    stream.Write(SIGNATURE, 0, CFUtils.SIGNATURE_LEN);

                    //write version
                    stream.WriteByte(2);

                    //write remaining zeros
                    for (int i = 0; i < (HEADER_LEN - SIGNATURE_LEN - VERSION_LEN); i++)
                        stream.WriteByte(0);

                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so OpenFile still goes on to construct CompoundFile_v2.
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// returns the version of the compound file.
        /// </summary>
        public static byte GetFileVersion(string fileName)
        {
            //read header of file and verify that signature is correct.
            byte version = 1;
            try
            {
                using (FileStream stream = new FileStream(fileName, FileMode.Open))
                {
                    byte[] header = new byte[HEADER_LEN];
                    // If the file is shorter than 32 bytes, the unread part of the array stays
                    // zero.
                    stream.Read(header, 0, HEADER_LEN);

                    bool signatureCorrect = false;
                    // The loop stops at the first mismatch, so signatureCorrect ends true only
                    // when all 16 bytes match.
                    for (int i = 0; i < SIGNATURE_LEN; i++)
                    {
                        signatureCorrect = header[i] == SIGNATURE[i];
                        if (!signatureCorrect) break;
                    }
                    stream.Close();

                    // When the signature does not match, or reading throws, version stays 1, so
                    // such files are opened as version 1.
                    if (signatureCorrect)
                    {
                        Byte versionByte = header[VERSION_OFFSET];
                        version = versionByte;
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return version;
        }


        public static ICompoundFile OpenFile(string fileName, CFAccessMode accessMode, string password)
        {
            ICompoundFile cftInstance = null;

            byte maxSupportedVersion;

            switch (accessMode)
            {
                case CFAccessMode.Read:
                    // The value is the version byte read from the file, or 1 if no signature is
                    // found.
                    maxSupportedVersion = GetFileVersion(fileName);
                    switch (maxSupportedVersion)
                    {
                        case 1:
                            LANDETROLog.LogInfo("Opening compound file version 1 - {0}", fileName);
                            cftInstance = new CompoundFile_v1(fileName, accessMode, password);
                            break;
                        case 2:
                            LANDETROLog.LogInfo("Opening compound file version 2 - {0}", fileName);
                            cftInstance = new CompoundFile_v2(fileName, accessMode, password);
                            break;
                        // Any other version, such as 0 or 3, is logged and leaves the result null.
                        default:
                            LANDETROLog.LogError("Unsupported compound file version {0} - {1}", maxSupportedVersion, fileName);
                            break;
                    }
                    break;
                case CFAccessMode.Write:
                    // The header is written and its stream closed before CompoundFile_v2 opens the
                    // same path.
                    WriteHeader(fileName);
                    cftInstance = new CompoundFile_v2(fileName, accessMode, password);
                    break;
                default:
                    LANDETROLog.LogError("Invalid CFAccessMode");
                    break;
            }
            return cftInstance;

        }
    }
}

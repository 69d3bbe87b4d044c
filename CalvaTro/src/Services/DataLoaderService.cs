/*
 * Reads an XML file into a Settings object with XmlSerializer and reports the outcome as a bool,
 * with the object in the out parameter. DTD content is ignored and no XmlResolver is set, so no
 * external resources are fetched while reading. A result counts as valid only when Settings, its
 * Configuration and its Pages are all non-null. Every exception is caught and logged, and turns
 * into a false return.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using GarreNo;

namespace CalvaTro.Services
{
    class DataLoaderService
    {
        public bool LoadData(string filePath, out Settings result)
        {
            LANDETROLog.LogEntry(LANDETROLogType.Info, "Loading configuration file...");
            // Cleared first so that the missing-file, invalid-content and general failure paths
            // return with result still null.
            result = null;

            XmlSerializer serializer = new XmlSerializer(typeof(Settings));
            try
            {
                using (TextReader reader = new StreamReader(filePath))
                using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                {
                    Settings settings = (Settings)serializer.Deserialize(xmlReader);

                    // Deserialization can succeed yet leave these members unset, so each level is
                    // checked before the object is handed out.
                    if (settings == null || settings.Configuration == null || settings.Configuration.Pages == null)
                    {
                        LANDETROLog.LogEntry(LANDETROLogType.Error, "The configuration file " + filePath + " is invalid.");
                        result = null;
                        return false;
                    }

                    result = settings;
                }
            }
            catch (FileNotFoundException ex)
            {
                // Caught before the general Exception handler so that a missing file gets its own
                // message naming the path.
                LANDETROLog.LogEntry(LANDETROLogType.Error, "The " + filePath + " doesn't exist. Exception message: " + ex.Message);
                return false;

            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Failed to load the configurations file. Exception message: " + ex.Message);
                return false;
            }

            // Reached only when validation passed and neither catch block returned.
            LANDETROLog.LogEntry(LANDETROLogType.Info, "The configuration file was loaded successfully.");

            return true;
        }
    }

}

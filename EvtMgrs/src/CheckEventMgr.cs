/*
 * Supplies category text, description text, extended tags and the computer name for check events.
 * Category and description come from the shared ChecksCacheMgr, looked up by event id and category
 * number, except for event 10000, which is answered from the "monitor" resource strings. Extended
 * tags and the computer name are parsed from an event description holding a CheckResults XML
 * document. Each method that needs the cache manager fetches it lazily, so Initialize is optional.
 */
using System;
using System.Text;

using System.Xml;
using System.IO;
using System.Xml.Serialization;

namespace EvtMgrs
{
    public class CheckEventMgr
    {

        protected ChecksCacheMgr mgr;
        public CheckEventMgr()
        {
        
        }

        public void Initialize()
        {
            // start cache mgr
            if (mgr == null)
            {
                mgr = EvtManagers.GetChecksCacheMgr();
            }
        }        

        /// <summary>
        /// Returns an empty string when no cached check matches the event id and category number,
        /// or when the lookup throws; ids 10001 to 11000 fall through to the normal lookup.
        /// </summary>
        public string GetCategory(int _eventID, int _categoryNumber)
        {
            if (_eventID >= 10000 && _eventID <= 11000)
            {
                // applianceScanFailed. We use a different resource string here;
                if (_eventID == 10000)
                {
                    selmcrmi.ResStrings strM = new selmcrmi.ResStrings();
                    strM.SetModule("monitor");
                    return strM.GetString("IDS_ESM_EVENT_SCAN_FAILED_CATEGORY");
                }
            }
            if (mgr == null)
            {
                mgr = EvtManagers.GetChecksCacheMgr();
            }


            LANDETROLog.LogInfo("Getting category for event {0}, category number {1}", _eventID, _categoryNumber);

            try
            {                
                CheckInfo info = mgr.GetCheckInfo(_eventID, _categoryNumber);
                if (info != null)
                {
                    LANDETROLog.LogInfo("Category for event {0}, category number {1} is  {2}", _eventID, _categoryNumber, info.header.CheckCategory);
                    return info.header.CheckCategory;
                }

               LANDETROLog.LogInfo("Category for event {0}, category number {1} is  {2}", _eventID, _categoryNumber, "");
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("ERROR: unexpected error getting category from number {0}. Error: {1}, {2}",
                                    _categoryNumber,e.Message, e.InnerException != null ? e.InnerException.Message : "");
                
            }

            return "";

        }       

        /// <summary>
        /// Returns the result details as numbered replacement strings. When the XML carries a
        /// non-empty computer it is written into _importantField; otherwise _importantField keeps
        /// the value passed in. Malformed XML or any other failure is logged and yields an empty
        /// string.
        /// </summary>
        public string GetExtendedTags(int _eventID, string _eventDescription, ref string _importantField)
        {
            if (mgr == null)
            {
                mgr = EvtManagers.GetChecksCacheMgr();
            }

            try
            {
                LANDETROLog.LogInfo("Getting ext tags for event {0}, desc {1}", _eventID, _eventDescription);

                StringReader sr = new StringReader(_eventDescription);

                XmlSerializer serializ = new XmlSerializer(typeof(CheckResults));

                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // With DTD processing prohibited and no resolver, a description that carries a DTD
                // fails to parse and ends in the catch below instead of being expanded.
                readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                readerSettings.XmlResolver = null;
                XmlReader xmlReader = XmlReader.Create(sr, readerSettings);

                CheckResults res = (CheckResults)serializ.Deserialize(xmlReader);
                sr.Close();
                if (res.computer.Length > 0)
                {
                    _importantField = res.computer;
                }
                StringBuilder extTags = new StringBuilder();

                string replacementString = "";
                int index = 1;

                // Details are numbered from 01 in list order with at least two digits, e.g. three
                // details get "01", "02" and "03"; from the hundredth on the number has three
                // digits.
                foreach (string detail in res.resultDetails)
                {
                    replacementString = string.Format("{0:D2}", index++);
                    LANDETROEventsMgr.AddReplacementString(extTags, detail, replacementString);
                }

                LANDETROLog.LogInfo("Ext tags for event {0}, desc {1} are: {2}", _eventID, _eventDescription, extTags.ToString());

                return extTags.ToString();

            }
            catch (Exception e)
            {
                LANDETROLog.LogError("ERROR: unexpected error getting extended tags from {0}. Error: {1}, {2}",
                                    _eventDescription,e.Message, e.InnerException != null ? e.InnerException.Message : "");
                
            }

            return "";            
        }

        /// <summary>
        /// There is no try block here; ChecksCacheMgr.GetCheckInfo catches its own errors and
        /// returns null, which leads to an empty string.
        /// </summary>
        public string GetDescription(int _eventID, int _categoryNumber)
        {
            if (_eventID >= 10000 && _eventID <= 11000)
            {
                // applianceScanFailed. We use a different resource string here;
                if (_eventID == 10000)
                {
                    selmcrmi.ResStrings strM = new selmcrmi.ResStrings();
                    strM.SetModule("monitor");
                    return strM.GetString("IDS_ESM_EVENT_SCAN_FAILED_DESCRIPTION");
                }
            }
            if (mgr == null)
            {
                mgr = EvtManagers.GetChecksCacheMgr();
            }

            LANDETROLog.LogInfo("Getting event desc for event {0}, category number {1}",_eventID,_categoryNumber);
            CheckInfo info = mgr.GetCheckInfo(_eventID, _categoryNumber);
            if (info != null)
            {
               LANDETROLog.LogInfo("Desc for event {0}, category number {1} is: {2}",_eventID,_categoryNumber,info.header.eventDescription);
               return info.header.eventDescription;
            }

            LANDETROLog.LogInfo("No desc for event {0}, category number {1}", _eventID, _categoryNumber);
            return "";
        }

        /// <summary>
        /// Returns the computer from the XML description, or an empty string when it is missing or
        /// parsing fails; the event id 0 passed on is used only in log messages.
        /// </summary>
        public string GetComputer(string _eventDescription)
        {
            string computer = "";
            // get the ext tags from the event description; optional; we do not use this value
            // this is for full backwards compatibility with existing tools that need the computer at all times
            // (which actually do not provide a computer inside the description)
            try
            {
                this.GetExtendedTags(0,_eventDescription, ref computer);

            }
            catch (Exception e)
            {
                LANDETROLog.LogError("ERROR: unexpected error getting computer from {0}. Error: {1}, {2}",
                                    _eventDescription,e.Message, e.InnerException != null ? e.InnerException.Message : "");
                
            }
            return computer;
        
        }

        
        
    }
}

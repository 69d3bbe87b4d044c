/*
 * Mirrors the XML that a check result is serialized to: ids, a result code, the list of result
 * detail strings and the computer name, with category and description kept out of the XML. The
 * second constructor copies ids and texts from a CheckInfo; a null argument leaves them at their
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using selmcrmi;

namespace EvtMgrs
{
    [Serializable]
    public class CheckResults
    {
        public ulong checkID;
        public uint setID;
        public int checkResult;
        [XmlIgnore]
        public string checkCategory;
        [XmlIgnore]
        public string eventDescription;
        public List<string> resultDetails;
        public string computer = "";

        public CheckResults()
        {
            resultDetails = new List<string>();
        }
        
        public CheckResults(CheckInfo _info)
        {
            resultDetails = new List<string>();
            
            // An exception, such as from a null header, is swallowed, keeping any fields set
            // before it.
            try
            {
                  if (_info != null)
                  {
                      this.checkID = _info.header.checkID;
                      this.setID = _info.header.setID;
                      this.checkCategory = _info.header.CheckCategory;
                      this.eventDescription = _info.header.eventDescription;
                  }
            }
            catch (Exception)
            {
            }
        }
    }
}

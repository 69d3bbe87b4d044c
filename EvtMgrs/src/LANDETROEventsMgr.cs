/*
 * Routes event lookups to one of two source-specific managers, chosen by the event's source name.
 * The LANguard source goes to the LANguard manager, and the EventsManager audit source goes to the
 * check-event manager. Each lookup (computer, description, extended tags, category) compares the
 * source with an exact, case-sensitive string match. A static helper encodes one replacement value
 * as a tagged segment, using the separator constants.
 */
using System.Text;
using ODBCModuleWrapper;

namespace EvtMgrs
{
    public class LANDETROEventsMgr
    {
        protected const string LANGUARD_SOURCE_NAME = "LANDETRO LANguard";
        protected const string ESM_AUDIT_SOURCE_NAME = "LANDETRO EventsManager";
        protected const string ID_START_SEPARATOR = "%@";
        protected const string ID_END_SEPARATOR = "@";
        protected const string TAG_START_SEPARATOR = "~";
        protected const string TAG_END_SEPARATOR = "~%";

        protected LANguardMgr languardEventMgr;
        protected CheckEventMgr checkEventMgr;
        protected bool isIinitialized;

        public LANDETROEventsMgr()
        {
            languardEventMgr = new LANguardMgr();
            checkEventMgr = new CheckEventMgr(); 
        }

        /// <summary>
        /// Only the check-event manager needs initializing; the flag makes repeated calls, one per
        /// GetLANDETROEventsMgr, cheap.
        /// </summary>
        public void Initialize()
        {
            if (!isIinitialized)
            {
                checkEventMgr.Initialize();
                isIinitialized = true;
            }
        }

        public string GetComputer(string _source, string _eventDescription)
        {
            if (_source == LANGUARD_SOURCE_NAME) return languardEventMgr.GetComputer(_eventDescription);
            if (_source == ESM_AUDIT_SOURCE_NAME) return checkEventMgr.GetComputer(_eventDescription);
            // A source matching neither constant falls through to an empty string, not null, in
            // this and the other lookup methods.
            return "";
        }
        
        public string GetDescription(int _eventID,string _source, int _categoryNumber)
        {
            if (_source == LANGUARD_SOURCE_NAME) return languardEventMgr.GetDescription(_eventID, _categoryNumber);
            if (_source == ESM_AUDIT_SOURCE_NAME) return checkEventMgr.GetDescription(_eventID, _categoryNumber);
            return "";
        }

        public string GetExtendedTags(int _eventID, string _source, string _eventDescription, ref string _importantField)
        {
            // _importantField is passed by ref to the chosen manager, and it is left untouched
            // when the source is unknown.
            if (_source == LANGUARD_SOURCE_NAME) return languardEventMgr.GetExtendedTags(_eventID, _eventDescription, ref _importantField);
            if (_source == ESM_AUDIT_SOURCE_NAME) return checkEventMgr.GetExtendedTags(_eventID, _eventDescription, ref _importantField);
            return "";

        }

        public string GetCategory(int _eventID, string _source, int _categoryNumber)
        {
            if (_source == LANGUARD_SOURCE_NAME) return languardEventMgr.GetCategory(_eventID, _categoryNumber);
            if (_source == ESM_AUDIT_SOURCE_NAME) return checkEventMgr.GetCategory(_eventID, _categoryNumber);
            return "";
        }

        public static void AddReplacementString(StringBuilder _tagsRepository,string _replacementStringToAdd,string _tagID)
        {
            // Appends the start marker, the id, the end marker, the value, then the closing marker
            // pair. For example, tag id "3" and value "abc" append "%@3@abc~3~%". Repeated calls
            // concatenate segments with no extra separator.
            _tagsRepository.AppendFormat("{0}{1}{2}{3}{4}{5}{6}", ID_START_SEPARATOR, _tagID, ID_END_SEPARATOR, _replacementStringToAdd, TAG_START_SEPARATOR, _tagID, TAG_END_SEPARATOR);
        }

    }
}

/*
 * Pairs a parsed selmcrmi check header with its check name and an existsInBD flag.
 */
using selmcrmi;

namespace EvtMgrs
{
    public class CheckInfo
    {
        public selmcrmi.Check header;
        public bool existsInBD;
        public string checkName;
                                
        public CheckInfo()
        {            
        }
        
    }
}

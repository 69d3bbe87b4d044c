/*
 * Bundles values that travel together as one argument: the profile type, the partial-match and
 * strict-match rows, and the Guid of a log.
 */
using System;
using selmcrmi;
using ProfilesSettings = selmcrmi.ProfilesSettings;
using ODBCModuleWrapper;

namespace RuleEvaluation.Helpers
{
    public class WorkerArgument
    {
        public ProfilesSettings.ProfileType ProfileType { get; set; }
        public ODBCRowWr PartialMatchRow { get; set; }
        public ODBCRowWr StrictMatchRow { get; set; }
        public Guid LogID { get; set; }
    }
}

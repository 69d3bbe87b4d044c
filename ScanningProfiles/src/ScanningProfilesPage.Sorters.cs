/*
 * Supplies the comparers that order the scanning profiles page's tree nodes and its profile and
 * rule rows, plus a tool-strip renderer. NodeSorter orders pairs of tree nodes whose tags are both
 * folders or both profiles, either by name ignoring case or by ascending priority. ProfileSorter
 * and RuleSorter are driven by columns. The caller sets SortColumn and SortAscending, and Compare
 * then calls a helper for that column and negates its result for descending order. The date
 * columns look up each item by id in the settings collection chosen by the first item's Type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using Drawing2D = System.Drawing.Drawing2D;
using Drawing = System.Drawing;
using CalvaTro.UI;
using CalvaTro;

using CommonUtils;

using plconfigcustomlogs;

using ESMSettings = selmcrmi.ESMSettings;
using ProfilesSettings = selmcrmi.ProfilesSettings;
using RulesSettings = selmcrmi.RulesSettings;

namespace ScanningProfiles
{
    public partial class ScanningProfilesPage : PageControl
    {
        #region Node sorters

        /// <summary>
        /// Compares only pairs whose tags are the same kind. A folder beside a profile, or a tag of
        /// any other kind, compares as equal.
        /// </summary>
        public class NodeSorter : IComparer
        {
            /// <summary>
            /// Chooses between the two modes used by Compare. Because the property can flip it
            /// after construction, the same instance can serve both name and priority ordering.
            /// </summary>
            private bool sortByName;
            public bool SortByName
            {
                get => sortByName;
                set => sortByName = value;
            }

            public NodeSorter(bool sortByName)
            {
                this.sortByName = sortByName;
            }

            public int Compare(object x, object y)
            {
                var treeNode1 = x as TreeNode;
                var treeNode2 = y as TreeNode;

                if (treeNode1.Tag is ProfilesSettings.ProfileFolder && treeNode2.Tag is ProfilesSettings.ProfileFolder)
                {
                    var folder1 = treeNode1.Tag as ProfilesSettings.ProfileFolder;
                    var folder2 = treeNode2.Tag as ProfilesSettings.ProfileFolder;

                    if (sortByName)
                    {
                        // The true argument ignores case, so "Alpha" and "alpha" compare equal and
                        // either may come first.
                        return String.Compare(folder1.Name, folder2.Name, true);
                    }
                    else
                    {
                        // A lower priority value sorts first. Priority 1 against 3 returns -1, so
                        // 1 appears above 3. The <= acts as < here, because equal values never
                        // reach it.
                        if (folder1.Priority != folder2.Priority)
                            return folder1.Priority <= folder2.Priority ? -1 : 1;

                        return 0;
                    }
                }
                else if (treeNode1.Tag is ProfilesSettings.Profile && treeNode2.Tag is ProfilesSettings.Profile)
                {
                    var profile1 = treeNode1.Tag as ProfilesSettings.Profile;
                    var profile2 = treeNode2.Tag as ProfilesSettings.Profile;

                    if (sortByName)
                    {
                        return String.Compare(profile1.Name, profile2.Name, true);
                    }
                    else
                    {
                        if (profile1.Priority != profile2.Priority)
                            return profile1.Priority <= profile2.Priority ? -1 : 1;

                        return 0;
                    }
                }

                // This is reached for mixed or unrecognised tag pairs, which are reported as equal
                // rather than grouped.
                return 0;
            }
        }

        /// <summary>
        /// Orders profiles by the column set in SortColumn, in the direction set by SortAscending.
        /// Both properties should be set before the comparer is handed to a sort.
        /// </summary>
        public class ProfileSorter : IComparer<ProfilesSettings.Profile>
        {
            /// <summary>
            /// Column index: 0 name, 1 description, 2 priority, 3 last modified. Any other value
            /// leaves result at 0 for every pair, so no column takes effect.
            /// </summary>
            private int sortColumn;
            public int SortColumn
            {
                get => sortColumn;
                set => sortColumn = value;
            }

            /// <summary>
            /// Defaults to false, so a fresh instance sorts descending until SortAscending is set
            /// to true.
            /// </summary>
            private bool sortAscending;
            public bool SortAscending
            {
                get => sortAscending;
                set => sortAscending = value;
            }

            public int Compare(ProfilesSettings.Profile x, ProfilesSettings.Profile y)
            {
                int result = 0;

                switch (SortColumn)
                {
                    case 0:
                        result = CompareName(x, y);
                        break;
                    case 1:
                        result = CompareDescription(x, y);
                        break;
                    case 2:
                        result = ComparePriorities(x, y);
                        break;
                    case 3:
                        result = CompareLastModTime(x, y);
                        break;
                }

                // Negation flips the direction. Priorities 1 and 2 give -1 when ascending and +1
                // when descending, while ties stay at 0.
                if (!SortAscending)
                    result *= -1;

                return result;
            }

            /// <summary>
            /// Lookup uses the Id of each profile. If either object is not found, or the type has
            /// no case below, the pair compares equal instead of being ordered by date.
            /// </summary>
            private int CompareLastModTime(ProfilesSettings.Profile x, ProfilesSettings.Profile y)
            {
                ESMSettings.Data.DObj xObj = null;
                ESMSettings.Data.DObj yObj = null;

                // Only x.Type picks the collection, and y is looked up in that same collection by
                // its own Id.
                switch (x.Type)
                {
                    case ProfilesSettings.ProfileType.Windows:
                        xObj = NSESMSettings.NSProcessing.NSRuleSets.NSWindowsRuleSets.O_WindowsRuleSets._DObj.LookupObjectById(x.Id);
                        yObj = NSESMSettings.NSProcessing.NSRuleSets.NSWindowsRuleSets.O_WindowsRuleSets._DObj.LookupObjectById(y.Id);
                        break;
                    case ProfilesSettings.ProfileType.W3C:
                        xObj = NSESMSettings.NSProcessing.NSRuleSets.NSW3CRuleSets.O_W3CRuleSets._DObj.LookupObjectById(x.Id);
                        yObj = NSESMSettings.NSProcessing.NSRuleSets.NSW3CRuleSets.O_W3CRuleSets._DObj.LookupObjectById(y.Id);
                        break;
                    case ProfilesSettings.ProfileType.Oracle:
                        xObj = NSESMSettings.NSProcessing.NSRuleSets.NSOracleRuleSets.O_OracleRuleSets._DObj.LookupObjectById(x.Id);
                        yObj = NSESMSettings.NSProcessing.NSRuleSets.NSOracleRuleSets.O_OracleRuleSets._DObj.LookupObjectById(y.Id);
                        break;
                    case ProfilesSettings.ProfileType.SNMP:
                        xObj = NSESMSettings.NSProcessing.NSRuleSets.NSSNMPRuleSets.O_SNMPRuleSets._DObj.LookupObjectById(x.Id);
                        yObj = NSESMSettings.NSProcessing.NSRuleSets.NSSNMPRuleSets.O_SNMPRuleSets._DObj.LookupObjectById(y.Id);
                        break;
                    case ProfilesSettings.ProfileType.SQL:
                        xObj = NSESMSettings.NSProcessing.NSRuleSets.NSSQLRuleSets.O_SQLRuleSets._DObj.LookupObjectById(x.Id);
                        yObj = NSESMSettings.NSProcessing.NSRuleSets.NSSQLRuleSets.O_SQLRuleSets._DObj.LookupObjectById(y.Id);
                        break;
                    case ProfilesSettings.ProfileType.Syslog:
                        xObj = NSESMSettings.NSProcessing.NSRuleSets.NSSyslogRuleSets.O_SyslogRuleSets._DObj.LookupObjectById(x.Id);
                        yObj = NSESMSettings.NSProcessing.NSRuleSets.NSSyslogRuleSets.O_SyslogRuleSets._DObj.LookupObjectById(y.Id);
                        break;
                }

                // DateTime.Compare is negative when x was modified earlier, so older profiles come
                // first in ascending order.
                if (xObj != null && yObj != null)
                    return DateTime.Compare(xObj.LastModTime, yObj.LastModTime);

                return 0;
            }

            private int CompareName(ProfilesSettings.Profile x, ProfilesSettings.Profile y)
            {
                // This overload is case-sensitive and culture-sensitive, unlike the
                // case-insensitive name compare in NodeSorter. A null name sorts before any
                // non-null name.
                return String.Compare(x.Name, y.Name);
            }

            private int CompareDescription(ProfilesSettings.Profile x, ProfilesSettings.Profile y)
            {
                return String.Compare(x.Description, y.Description);
            }

            /// <summary>
            /// Same rule as the folder priority compare: a lower value first, and ties return 0.
            /// </summary>
            private int ComparePriorities(ProfilesSettings.Profile x, ProfilesSettings.Profile y)
            {
                if (x.Priority != y.Priority)
                    return x.Priority <= y.Priority ? -1 : 1;

                return 0;
            }

            private int CompareType(ProfilesSettings.Profile x, ProfilesSettings.Profile y)
            {
                // Orders by the underlying enum values of Type, with the smaller value first.
                if (x.Type != y.Type)
                    return x.Type <= y.Type ? -1 : 1;

                return 0;
            }
        }

        /// <summary>
        /// Same column-driven pattern as ProfileSorter, but it works over rule info and has six
        /// columns.
        /// </summary>
        public class RuleSorter : IComparer<RulesSettings.RuleInfo>
        {
            /// <summary>
            /// Column index: 0 name, 1 priority, 2 classification, 3 actions, 4 description, 5 last
            /// changed. Any other value makes every pair equal.
            /// </summary>
            private int sortColumn;
            public int SortColumn
            {
                get => sortColumn;
                set => sortColumn = value;
            }

            /// <summary>
            /// Defaults to false, so rules sort descending until it is set.
            /// </summary>
            private bool sortAscending;
            public bool SortAscending
            {
                get => sortAscending;
                set => sortAscending = value;
            }

            public int Compare(RulesSettings.RuleInfo x, RulesSettings.RuleInfo y)
            {
                int result = 0;

                switch (SortColumn)
                {
                    case 0:
                        result = CompareName(x, y);
                        break;
                    case 1:
                        result = ComparePriorities(x, y);
                        break;
                    case 2:
                        result = CompareClassification(x, y);
                        break;
                    case 3:
                        result = CompareActions(x, y);
                        break;
                    case 4:
                        result = CompareDescription(x, y);
                        break;
                    case 5:
                        result = CompareLastChangedDate(x, y);
                        break;
                }

                // Descending order negates the column result. Zero stays zero, so ties are
                // unaffected.
                if (!SortAscending)
                    result *= -1;

                return result;
            }

            /// <summary>
            /// The collection is chosen by x.Type. A missing object for either rule, or an unlisted
            /// type, makes the pair compare equal.
            /// </summary>
            private int CompareLastChangedDate(RulesSettings.RuleInfo x, RulesSettings.RuleInfo y)
            {
                ESMSettings.Data.DObj xObj = null;
                ESMSettings.Data.DObj yObj = null;

                switch (x.Type)
                {
                    case RulesSettings.RuleType.Windows:
                        xObj = NSESMSettings.NSProcessing.NSRuleSets.NSWindowsRuleSets.O_WindowsRuleSets._DObj.LookupObjectById(x.Id);
                        yObj = NSESMSettings.NSProcessing.NSRuleSets.NSWindowsRuleSets.O_WindowsRuleSets._DObj.LookupObjectById(y.Id);
                        break;
                    case RulesSettings.RuleType.W3C:
                        xObj = NSESMSettings.NSProcessing.NSRuleSets.NSW3CRuleSets.O_W3CRuleSets._DObj.LookupObjectById(x.Id);
                        yObj = NSESMSettings.NSProcessing.NSRuleSets.NSW3CRuleSets.O_W3CRuleSets._DObj.LookupObjectById(y.Id);
                        break;
                    case RulesSettings.RuleType.Oracle:
                        xObj = NSESMSettings.NSProcessing.NSRuleSets.NSOracleRuleSets.O_OracleRuleSets._DObj.LookupObjectById(x.Id);
                        yObj = NSESMSettings.NSProcessing.NSRuleSets.NSOracleRuleSets.O_OracleRuleSets._DObj.LookupObjectById(y.Id);
                        break;
                    case RulesSettings.RuleType.SNMP:
                        xObj = NSESMSettings.NSProcessing.NSRuleSets.NSSNMPRuleSets.O_SNMPRuleSets._DObj.LookupObjectById(x.Id);
                        yObj = NSESMSettings.NSProcessing.NSRuleSets.NSSNMPRuleSets.O_SNMPRuleSets._DObj.LookupObjectById(y.Id);
                        break;
                    case RulesSettings.RuleType.SQL:
                        xObj = NSESMSettings.NSProcessing.NSRuleSets.NSSQLRuleSets.O_SQLRuleSets._DObj.LookupObjectById(x.Id);
                        yObj = NSESMSettings.NSProcessing.NSRuleSets.NSSQLRuleSets.O_SQLRuleSets._DObj.LookupObjectById(y.Id);
                        break;
                    case RulesSettings.RuleType.Syslog:
                        xObj = NSESMSettings.NSProcessing.NSRuleSets.NSSyslogRuleSets.O_SyslogRuleSets._DObj.LookupObjectById(x.Id);
                        yObj = NSESMSettings.NSProcessing.NSRuleSets.NSSyslogRuleSets.O_SyslogRuleSets._DObj.LookupObjectById(y.Id);
                        break;
                    // FileMon rules are looked up in the same collection as Windows rules.
                    case RulesSettings.RuleType.FileMon:
                        xObj = NSESMSettings.NSProcessing.NSRuleSets.NSWindowsRuleSets.O_WindowsRuleSets._DObj.LookupObjectById(x.Id);
                        yObj = NSESMSettings.NSProcessing.NSRuleSets.NSWindowsRuleSets.O_WindowsRuleSets._DObj.LookupObjectById(y.Id);
                        break;
                }

                // An earlier LastModTime gives a negative result, so the older rule comes first
                // when ascending.
                if (xObj != null && yObj != null)
                    return DateTime.Compare(xObj.LastModTime, yObj.LastModTime);

                return 0;
            }

            private int CompareName(RulesSettings.RuleInfo x, RulesSettings.RuleInfo y)
            {
                // This compare is case-sensitive and culture-sensitive, and a null name sorts
                // first.
                return String.Compare(x.Name, y.Name);
            }

            private int ComparePriorities(RulesSettings.RuleInfo x, RulesSettings.RuleInfo y)
            {
                // A lower priority value sorts first, and equal priorities return 0.
                if (x.Priority != y.Priority)
                    return x.Priority <= y.Priority ? -1 : 1;

                return 0;
            }

            private int CompareClassification(RulesSettings.RuleInfo x, RulesSettings.RuleInfo y)
            {
                // Compares the strings returned for each rule while ignoring case, so the order
                // follows that text rather than any underlying value.
                return String.Compare(GetClassificationString(x), GetClassificationString(y), true);
            }

            private int CompareActions(RulesSettings.RuleInfo x, RulesSettings.RuleInfo y)
            {
                // Like the classification column, it orders by the strings built for each rule and
                // ignores case.
                return String.Compare(GetActionsString(x), GetActionsString(y), true);
            }

            private int CompareDescription(RulesSettings.RuleInfo x, RulesSettings.RuleInfo y)
            {
                // The description compare is case-sensitive, unlike the classification and actions
                // columns.
                return String.Compare(x.Description, y.Description);
            }
        }

        #endregion

        #region SysRenderer

        /// <summary>
        /// A professional tool-strip renderer with RoundedEdges turned off, so strips drawn with it
        /// get square corners.
        /// </summary>
        private class SysRenderer : ToolStripProfessionalRenderer
        {
            public SysRenderer() => RoundedEdges = false;
        }
        #endregion
    }
}

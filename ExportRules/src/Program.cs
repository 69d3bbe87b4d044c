using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Web.UI;
using selmcrmi.RulesSettings;
using selmcrmi.UsersSettings;
using selmcrmi.ProfilesSettings;
using selmcrmi.FiltersSettings;
using selmcrmi.ComputersSettings;
using selmcrmi.EvtScanStats;
using selmcrmi;
using General;
using CmdLineCommon;
using selmcrmi.DbStructure;

namespace ExportRules
{
    class Program
    {
        #region Fields declaration
        private static List<LogTableInfo> m_logs = null;
        private static Dictionary<Guid, LogTableInfo> m_logsMap = null;
        private static ComputersManager m_computersMgr = new ComputersManager();
        private static ProfilesManager m_profilesMgr = new ProfilesManager();
        private static EvtScanStatsManager m_evtScanStatsManager = new EvtScanStatsManager();
        private static string m_exportFolder;
        private static string m_programFolder;
        private static bool m_licenceOk;
        #endregion
        #region Application entry point
        static void Main(string[] args)
        {
            try
            {
                Params prms = new Params(args);
                // Resolved from the executable's own location, so the logo and the default output
                // folder do not depend on the current working directory.
                m_programFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (prms.HasParameter("target"))
                {
                    // Custom export folder
                    m_exportFolder = prms.FetchParamValue("target");
                }
                else
                {
                    // Default export folder
                    m_exportFolder = m_programFolder + "\\Configuration reports";
                }
                // Create the target folder if needed
                if (false == Directory.Exists(m_exportFolder)) Directory.CreateDirectory(m_exportFolder);
                // Set the export folder to contain the date
                m_exportFolder += "\\Reports " + DateTime.Now.Date.ToString("yyyy-MM-dd");
                // A report folder from an earlier run on the same day is renamed rather than
                // deleted, so its files survive and the new export always starts in an empty
                // folder.
                if (Directory.Exists(m_exportFolder))
                {
                    // Move the folder if it already exists
                    Directory.Move(m_exportFolder, GenerateBackupFolder());
                }
                // Create the final target folder
                Directory.CreateDirectory(m_exportFolder);
                // Copy the LANDETRO logo for the report header
                File.Copy(m_programFolder + "\\Data\\Graphics\\LANDETRO_EventsManager_logo-70.gif", m_exportFolder + "\\LANDETRO_EventsManager_logo-70.gif");
                // Check to see if evaluation mode is in place - only gather a subset of the data in that instance
                LicenseValidator licValidator = new LicenseValidator(new Licensing().LicenseKey);
                // Every page checks this flag to decide between full output and the shortened
                // evaluation output.
                m_licenceOk = !licValidator.IsEvaluation;

                // Create the folder that is going to contain the profiles
                string rulesetsFolder = m_exportFolder + "\\RuleSets";
                // Profile pages go under RuleSets\<type>\<folder name>; CreateProfileLink builds
                // its links from this same layout, so a change here must be made there too.
                Directory.CreateDirectory(rulesetsFolder);

                // Create the folders for the different profile types
                string currentFolder = rulesetsFolder + "\\Windows";
                Directory.CreateDirectory(currentFolder);
                // Each ExportProfiles call writes only the profile folders whose type matches, so
                // calling it once per type places every profile under exactly one type folder.
                ExportProfiles(currentFolder, ProfileType.WindowsRuleSet);
                
                currentFolder = rulesetsFolder + "\\Syslog";
                Directory.CreateDirectory(currentFolder);
                ExportProfiles(currentFolder, ProfileType.SyslogRuleSet);

                currentFolder = rulesetsFolder + "\\W3C";
                Directory.CreateDirectory(currentFolder);
                ExportProfiles(currentFolder, ProfileType.W3CRuleSet);

                currentFolder = rulesetsFolder + "\\SNMP";
                Directory.CreateDirectory(currentFolder);
                ExportProfiles(currentFolder, ProfileType.SNMPRuleSet);

                // Generate the report with the computers
                GenerateComputersReport(m_exportFolder);

                // Open the computers report in the browser
                System.Diagnostics.Process.Start("IExplore.exe", "\"" + m_exportFolder + "\\computers.html\"");
            }
            catch (Exception ex)
            {
                // Any failure stops the whole export at that point: pages written so far stay in
                // place, and the browser is not opened.
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
        }
        #endregion
        #region Computer report generation
        /// <summary>
        /// Output the table header that contains information about computers
        /// </summary>
        /// <param name="writer"></param>
        public static void WriteComputersTableHeader(HtmlTextWriter writer)
        {
            writer.WriteLine("<thead><tr>");
            writer.WriteLine("<td>Computer name</td>");
            writer.WriteLine("<td>Group name</td>");
            writer.WriteLine("<td>Rule sets</td>");
            writer.WriteLine("<td>Last event scanned</td>");
            writer.WriteLine("<td>Scan interval (D.H:M:S)</td>");
            writer.WriteLine("<td>Enabled</td>");
            writer.WriteLine("</tr></thead>");
        }

        /// <summary>
        /// Generate a report with information about all the computers in the site
        /// </summary>
        /// <param name="folder"></param>
        public static void GenerateComputersReport(string folder)
        {
            // OpenOrCreate does not truncate an existing file. Here the export folder was just
            // created empty, so the file is always new.
            FileStream fs = new FileStream(folder + "\\computers.html", FileMode.OpenOrCreate);
            TextWriter txtWriter = new StreamWriter(fs);
            HtmlTextWriter writer = new HtmlTextWriter(txtWriter);
            List<ComputerInfo> computers = m_computersMgr.GetAllComputers();

            writer.WriteLine("<html><head>" + CreateStyle() + "</head><body><table>");
            GenerateReportHeader(writer, "Monitored computers");

            WriteComputersTableHeader(writer);

            bool shouldLimitToFive = false;

            for (int i = 0; i < computers.Count; i++)
            {
                // In evaluation mode, rows with an even index (0, 2, 4) are masked and rows 1 and
                // 3 are shown in full. The loop stops before index 5, so at most five rows are
                // written. With eight computers, rows 0 to 4 appear, and two of them show real
                // values.
                if ( false == m_licenceOk )
                {
                    shouldLimitToFive = (i % 2 == 0);
                    if ( 5 == i ) break; // Stop after five computers if limit is enabled
                }

                ComputerInfo currComputer = computers[i];
                // The profile list is read again inside GenerateComputerReport. Both calls use the
                // same inheritance rule, so the links in this row match the per-computer page.
                List<Profile> profiles = GetProfilesForComputer(currComputer);

                // Create links for all the profiles the current computer has
                string profilesString = "";
                for (int j = 0; j < profiles.Count; j++)
                {
                    profilesString += CreateProfileLink(profiles[j]);
                    if (j < profiles.Count - 1) profilesString += ",";
                }

                writer.WriteLine("<tr><td>");

                // The page name is the raw computer name plus "-rules.html".
                // GenerateComputerReport writes "-Rules.html", which resolves to the same file
                // because the Windows file system ignores case.
                string computerLink = String.Format("<a href=\"{0}-rules.html\" target=\"_blank\">{1}</a>", System.Web.HttpUtility.HtmlAttributeEncode(currComputer.Name), System.Web.HttpUtility.HtmlEncode(currComputer.Name));

                writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : computerLink);

                writer.WriteLine("</td><td>");

                writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : System.Web.HttpUtility.HtmlEncode(m_computersMgr.GetGroup(currComputer.GroupId).Name));

                writer.WriteLine("</td><td>");

                writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : profilesString);

                writer.WriteLine("</td><td>");


                // Returns one timestamp per scanned log. An empty dictionary means the computer
                // has never been scanned.
                Dictionary<string, ulong> scanInfos = m_evtScanStatsManager.GetScanInfosForComputer(currComputer.Name);
                if (scanInfos.Count == 0)
                {
                    writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : "Not scanned");
                }
                else
                {
                    // Find the newest scan
                    uint highest = 0;
                    foreach (ulong timestamp in scanInfos.Values)
                    {
                        // The cast keeps only the low 32 bits of each value, read as seconds since
                        // 1970-01-01 UTC.
                        uint tmp = (uint)timestamp;
                        if (tmp > highest) highest = tmp;
                    }

                    // Did we actually find a result?
                    if ( 0 != highest)
                    { 
                        // We did, write it out
                        DateTime lastScanned = new DateTime(1970, 1, 1).AddSeconds(highest) + (DateTime.Now - DateTime.UtcNow);
                        writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : lastScanned.ToString());
                    }
                    else
                    {
                        // We didn't, simply say so
                        writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : "Not scanned");
                    }
                }
                writer.WriteLine("</td><td>");

                int freqInSeconds = m_computersMgr.GetGroup(currComputer.GroupId).ScanFrequency;
                // The group stores the interval in seconds. For example, 90061 prints as
                // 1.01:01:01, which matches the D.H:M:S column header.
                TimeSpan scanInterval = TimeSpan.FromSeconds(freqInSeconds);
                writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : scanInterval.ToString());

                writer.WriteLine("</td><td>");
                // A computer is reported as enabled only when both the computer and its group are
                // enabled.
                if (currComputer.Enabled == true && m_computersMgr.GetGroup(currComputer.GroupId).Enabled == true)
                {
                    writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : "Yes");
                }
                else
                {
                    writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : "No");
                }

                writer.WriteLine("</td></tr>");
                // A spacer row separates computers but is not added after the last one. Its
                // colspan of 6 matches the six header columns.
                if (i < computers.Count - 1)
                {
                    writer.WriteLine("<tr><td colspan=\"6\">&nbsp;</td></tr>");
                }

                // Now output the individual reports
                GenerateComputerReport(folder, currComputer);
            }
            writer.WriteLine("</table>");

            if (false == m_licenceOk)
            {
                writer.WriteLine("<span class=\"evaluationWarning\">You are running LANDETRO ESM in evaluation mode. This tool will only output the first five rows of data for every computer. Only two entries will be shown in full.</span>");
            }

            writer.WriteLine("</body></html>");
            writer.Close();
        }

        /// <summary>
        /// Gets the policies applied to a specific computer, taking care of inheritance issues.
        /// </summary>
        /// <param name="computer">The computer for which to look up policies.</param>
        /// <returns>A List with all Profiles applied to the computer</returns>
        private static List<Profile> GetProfilesForComputer(ComputerInfo computer)
        {
            List<Profile> result = new List<Profile>();
            List<Guid> profileIDs;
            // Get all the profile ids
            if (computer.WindowsEventsInheritSettings == true)
            {
                profileIDs = m_computersMgr.getProfilesIdsForGroup(m_computersMgr.GetGroup(computer.GroupId));
            }
            else
            {
                profileIDs = m_computersMgr.GetProfilesIdsForComputer(computer);
            }
            result = new List<Profile>();
            // Convert them to profiles
            foreach (Guid id in profileIDs)
            {
                // Each id is looked up one at a time, and the list keeps the order of the ids.
                Profile tmpProf = m_profilesMgr.GetProfileById(id);
                result.Add(tmpProf);
            }
            return result;
        }

        /// <summary>
        /// Create a Html report containing all the policies of a specific computer.
        /// </summary>
        /// <param name="folder">The folder into which to output teh report</param>
        /// <param name="computer">The computer for which to output teh report</param>
        private static void GenerateComputerReport(string folder, ComputerInfo computer)
        {
            Console.WriteLine("Generating report for computer " + computer.Name);
            HtmlTextWriter htmlWriter;
            FileStream fs;
            TextWriter txtWriter;
            RulesManager rulesMgr = new RulesManager();

            /* Generate the final folder to use */
            List<Profile> profs = GetProfilesForComputer(computer);

            // The computer name becomes part of the file name as-is. Unlike profile names, it is
            // not passed through SanitizeString.
            fs = new FileStream(folder + "\\" + computer.Name + "-Rules.html", FileMode.OpenOrCreate);
            txtWriter = new StreamWriter(fs);
            htmlWriter = new HtmlTextWriter(txtWriter);

            htmlWriter.WriteLine("<html><head>" + CreateStyle() + "</head><body>");
            GenerateReportHeader(htmlWriter, "Rule sets for computer '" + computer.Name + "'");
            foreach (Profile profile in profs)
            {
                List<RuleInfo> rules = rulesMgr.GetRulesForProfile(profile.Id);
                // Passing true adds a profile title above each table, because one page here holds
                // several profiles.
                GenerateTableForProfile(profile, htmlWriter, rules, true);
                htmlWriter.WriteBreak();
            }

            if (false == m_licenceOk)
            {
                htmlWriter.WriteLine("<span class=\"evaluationWarning\">You are running LANDETRO ESM in evaluation mode. This tool will only output the first five rows of data for every computer. Only two entries will be shown in full.</span>");
            }

            htmlWriter.WriteLine("</body></html>");
            htmlWriter.Close();
        }
        #endregion

        #region Profile exporting
        /// <summary>
        /// Builds the profile tree and creates the html pages for profiles
        /// </summary>
        /// <param name="folder">The folder into which to create the profile report pages</param>
        public static void ExportProfiles(string folder, ProfileType type)
        {
            // All folders are fetched on every call and filtered by type below, so each of the
            // four calls repeats the same query.
            List<ProfileFolder> folders = m_profilesMgr.GetProfileFolders();
            // Go over all the folders to find those of the type of profile we are interested in
            foreach (ProfileFolder profileFolder in folders)
            {
                if (profileFolder.Type == type)
                {
                    // We have found a folder for the corresponding profile type - create html files for all the profiles it contains
                    // Create the folder that will be used to store the profiles of this type
                    string all = folder + "\\" + profileFolder.Name;
                    // CreateDirectory does nothing if the folder already exists, so two profile
                    // folders with the same name share one directory.
                    Directory.CreateDirectory(all);

                    List<Profile> profiles = m_profilesMgr.GetProfiles(profileFolder.Id);

                    // Create a Html file for every profile
                    foreach (Profile profile in profiles)
                    {
                        // The four handlers differ only in which method is called. Every one of
                        // them renders its rules through the Windows column layout in
                        // GenerateTableForProfile.
                        switch (type)
                        {
                            case ProfileType.WindowsRuleSet:
                                WindowsProfileToHtml(all, profile, profileFolder);
                                break;
                            case ProfileType.W3CRuleSet:
                                W3CProfileToHtml(all, profile, profileFolder);
                                break;
                            case ProfileType.SyslogRuleSet:
                                SyslogProfileToHtml(all, profile, profileFolder);
                                break;
                            case ProfileType.SNMPRuleSet:
                                SNMPProfileToHtml(all, profile, profileFolder);
                                break;
                        }
                    }

                } // Type matches
            } // Go over every profile folder
        } // Function

        /// <summary>
        /// Create the table header for windows profiles
        /// </summary>
        /// <param name="writer"></param>
        private static void CreateWindowsTableHeader(HtmlTextWriter writer)
        {
            // The log table map is built on first use and then reused for every later table in
            // this run. Rules can reference ids from both the event logs and the cache logs, so
            // both sets are loaded.
            if (m_logs == null)
            {
                m_logs = DbStructureInfo.GetLogTablesInfo(LogType.WindowsEvents);
                m_logs.AddRange(DbStructureInfo.GetLogTablesInfo(LogType.WindowsEventsCache));
                m_logsMap = new Dictionary<Guid, LogTableInfo>();
                foreach(LogTableInfo info in m_logs )
                {
                    // Indexer assignment is used, so a duplicate id overwrites the earlier entry
                    // instead of throwing.
                    m_logsMap[info.Id] = info;
                }
            }

            writer.WriteLine("<thead><tr>");
            writer.WriteLine("<td rowspan=\"2\" class=\"ruleName\">Rule name</td>");
            writer.WriteLine("<td rowspan=\"2\" class=\"importance\">Importance</td>");
            writer.WriteLine("<td rowspan=\"2\" class=\"logfiles\">Logfile monitored</td>");
            // The colspans of 6 and 3, together with the three rowspan cells, must add up to the
            // 12 columns of the spacer row in GenerateTableForProfile.
            writer.WriteLine("<td colspan=\"6\" class=\"conditions\">Conditions</td>");
            writer.WriteLine("<td colspan=\"3\" class=\"actions\">Actions</td>");
            writer.WriteLine("</tr>");
            writer.WriteLine("<tr>");
            writer.WriteLine("<td>Event ids</td>"); // Conditions
            writer.WriteLine("<td>Source</td>");
            writer.WriteLine("<td>Category</td>");
            writer.WriteLine("<td>User</td>");
            writer.WriteLine("<td>Type</td>");
            writer.WriteLine("<td>Advanced</td>");
            writer.WriteLine("<td>Archive</td>");   // Actions
            writer.WriteLine("<td>Mailto</td>");
            writer.WriteLine("<td>Threshold</td>");
            writer.WriteLine("</tr></thead>");
        }

        /// <summary>
        /// Output a Windows profile to Html
        /// </summary>
        /// <param name="folder">The folder into which to create the html file</param>
        /// <param name="profile">A Profile data structure</param>
        /// <param name="profileFolder">A ProfileFolder data structure</param>
        public static void WindowsProfileToHtml(string folder, Profile profile, ProfileFolder profileFolder)
        {
            Console.WriteLine("Generating report for ruleset " + profile.Name);
            // We need to see if we already have a copy of the image in that directory
            if (!File.Exists(folder + "\\LANDETRO_EventsManager_logo-70.gif"))
            {
                File.Copy(m_programFolder + "\\Data\\Graphics\\LANDETRO_EventsManager_logo-70.gif", folder + "\\LANDETRO_EventsManager_logo-70.gif");
            }

            RulesManager ruleManager = new RulesManager();
            HtmlTextWriter htmlWriter;
            FileStream fs;
            TextWriter txtWriter;
            List<RuleInfo> rules = ruleManager.GetRulesForProfile(profile.Id);

            // This changes the profile object itself, so the sanitized name is also what appears
            // in the page title below. The file name must match the one CreateProfileLink builds,
            // and that method applies the same replacement.
            profile.Name = SanitizeString(profile.Name);

            // Two profiles in the same folder whose names are equal after sanitizing both write to
            // this same file.
            fs = new FileStream(folder + "\\" + profile.Name + ".html", FileMode.OpenOrCreate);
            txtWriter = new StreamWriter(fs);
            htmlWriter = new HtmlTextWriter(txtWriter);

            htmlWriter.WriteLine("<html><head>" + CreateStyle() + "</head><body>");
            GenerateReportHeader(htmlWriter, "Rules for profile '" + profile.Name + "'");

            GenerateTableForProfile(profile, htmlWriter, rules, false);

            if (false == m_licenceOk)
            {
                htmlWriter.WriteLine("<span class=\"evaluationWarning\">You are running LANDETRO ESM in evaluation mode. This tool will only output the first five rows of data for every computer. Only two entries will be shown in full.</span>");
            }

            htmlWriter.WriteLine("</body></html>");
            htmlWriter.Close();
        }

        /// <summary>
        /// Output a W3C profile to Html
        /// </summary>
        /// <param name="folder">The folder into which to create the html file</param>
        /// <param name="profile">A Profile data structure</param>
        /// <param name="profileFolder">A ProfileFolder data structure</param>
        public static void W3CProfileToHtml(string folder, Profile profile, ProfileFolder profileFolder)
        {
            Console.WriteLine("Generating report for ruleset " + profile.Name);
            // We need to see if we already have a copy of the image in that directory
            if (!File.Exists(folder + "\\LANDETRO_EventsManager_logo-70.gif"))
            {
                File.Copy(m_programFolder + "\\Data\\Graphics\\LANDETRO_EventsManager_logo-70.gif", folder + "\\LANDETRO_EventsManager_logo-70.gif");
            }

            RulesManager ruleManager = new RulesManager();
            HtmlTextWriter htmlWriter;
            FileStream fs;
            TextWriter txtWriter;
            List<RuleInfo> rules = ruleManager.GetRulesForProfile(profile.Id);

            // Sanitized in the same way as in WindowsProfileToHtml, so the file name matches the
            // link built by CreateProfileLink.
            profile.Name = SanitizeString(profile.Name);

            fs = new FileStream(folder + "\\" + profile.Name + ".html", FileMode.OpenOrCreate);
            txtWriter = new StreamWriter(fs);
            htmlWriter = new HtmlTextWriter(txtWriter);

            htmlWriter.WriteLine("<html><head>" + CreateStyle() + "</head><body>");
            GenerateReportHeader(htmlWriter, "Rules for profile '" + profile.Name + "'");

            GenerateTableForProfile(profile, htmlWriter, rules, false);

            if (false == m_licenceOk)
            {
                htmlWriter.WriteLine("<span class=\"evaluationWarning\">You are running LANDETRO ESM in evaluation mode. This tool will only output the first five rows of data for every computer. Only two entries will be shown in full.</span>");
            }

            htmlWriter.WriteLine("</body></html>");
            htmlWriter.Close();
        }

        /// <summary>
        /// Output a Syslog profile to Html
        /// </summary>
        /// <param name="folder">The folder into which to create the html file</param>
        /// <param name="profile">A Profile data structure</param>
        /// <param name="profileFolder">A ProfileFolder data structure</param>
        public static void SyslogProfileToHtml(string folder, Profile profile, ProfileFolder profileFolder)
        {
            Console.WriteLine("Generating report for ruleset " + profile.Name);
            // We need to see if we already have a copy of the image in that directory
            if (!File.Exists(folder + "\\LANDETRO_EventsManager_logo-70.gif"))
            {
                File.Copy(m_programFolder + "\\Data\\Graphics\\LANDETRO_EventsManager_logo-70.gif", folder + "\\LANDETRO_EventsManager_logo-70.gif");
            }

            RulesManager ruleManager = new RulesManager();
            HtmlTextWriter htmlWriter;
            FileStream fs;
            TextWriter txtWriter;
            List<RuleInfo> rules = ruleManager.GetRulesForProfile(profile.Id);

            // Sanitized in the same way as in WindowsProfileToHtml, so the file name matches the
            // link built by CreateProfileLink.
            profile.Name = SanitizeString(profile.Name);

            fs = new FileStream(folder + "\\" + profile.Name + ".html", FileMode.OpenOrCreate);
            txtWriter = new StreamWriter(fs);
            htmlWriter = new HtmlTextWriter(txtWriter);

            htmlWriter.WriteLine("<html><head>" + CreateStyle() + "</head><body>");
            GenerateReportHeader(htmlWriter, "Rules for profile '" + profile.Name + "'");

            GenerateTableForProfile(profile, htmlWriter, rules, false);

            if (false == m_licenceOk)
            {
                htmlWriter.WriteLine("<span class=\"evaluationWarning\">You are running LANDETRO ESM in evaluation mode. This tool will only output the first five rows of data for every computer. Only two entries will be shown in full.</span>");
            }

            htmlWriter.WriteLine("</body></html>");
            htmlWriter.Close();
        }

        /// <summary>
        /// Output a SNMP profile to Html
        /// </summary>
        /// <param name="folder">The folder into which to create the html file</param>
        /// <param name="profile">A Profile data structure</param>
        /// <param name="profileFolder">A ProfileFolder data structure</param>
        public static void SNMPProfileToHtml(string folder, Profile profile, ProfileFolder profileFolder)
        {
            Console.WriteLine("Generating report for ruleset " + profile.Name);
            // We need to see if we already have a copy of the image in that directory
            if (!File.Exists(folder + "\\LANDETRO_EventsManager_logo-70.gif"))
            {
                File.Copy(m_programFolder + "\\Data\\Graphics\\LANDETRO_EventsManager_logo-70.gif", folder + "\\LANDETRO_EventsManager_logo-70.gif");
            }

            RulesManager ruleManager = new RulesManager();
            HtmlTextWriter htmlWriter;
            FileStream fs;
            TextWriter txtWriter;
            List<RuleInfo> rules = ruleManager.GetRulesForProfile(profile.Id);

            // Sanitized in the same way as in WindowsProfileToHtml, so the file name matches the
            // link built by CreateProfileLink.
            profile.Name = SanitizeString(profile.Name);

            fs = new FileStream(folder + "\\" + profile.Name + ".html", FileMode.OpenOrCreate);
            txtWriter = new StreamWriter(fs);
            htmlWriter = new HtmlTextWriter(txtWriter);

            htmlWriter.WriteLine("<html><head>" + CreateStyle() + "</head><body>");
            GenerateReportHeader(htmlWriter, "Rules for profile '" + profile.Name + "'");

            GenerateTableForProfile(profile, htmlWriter, rules, false);

            if (false == m_licenceOk)
            {
                htmlWriter.WriteLine("<span class=\"evaluationWarning\">You are running LANDETRO ESM in evaluation mode. This tool will only output the first five rows of data for every computer. Only two entries will be shown in full.</span>");
            }

            htmlWriter.WriteLine("</body></html>");
            htmlWriter.Close();
        }

        /// <summary>
        /// Generate the Html table for a specific profile.
        /// </summary>
        /// <param name="profile">The profile from which to output data</param>
        /// <param name="writer">A writer through which to output the HTML</param>
        /// <param name="rules">A list of rules to output</param>
        /// <param name="writeProfileName">Whether or not to write the profile's name in the table</param>
        private static void GenerateTableForProfile(Profile profile, HtmlTextWriter writer, List<RuleInfo> rules, bool writeProfileName)
        {
            // First, create the title
            if (writeProfileName)
            {
                writer.WriteLine("<div class=\"profileName\">Rules for profile '" + System.Web.HttpUtility.HtmlEncode(profile.Name) + "'</div>");
                writer.WriteBreak();
            }

            // Now set up the table
            writer.WriteLine("<table>"); // Table
            // Besides writing the header, this call fills the log map that the log column below
            // depends on, so it must come before the rule loop.
            CreateWindowsTableHeader(writer); // Header for a Windows table

            ResStrings resStrings = new ResStrings();
            resStrings.SetModule("selmcrmi");

            // Now write out all the rules

            bool shouldLimitToFive = false;

            for (int i = 0; i < rules.Count; i++)
            {
                if (false == m_licenceOk)
                {
                    // This uses the same evaluation pattern as the computer table: even indexes
                    // are masked, and rows stop before index 5.
                    shouldLimitToFive = ((i % 2) == 0);
                    if (5 == i) break; // Stop after five if limiter enabled
                }

                RuleInfo ruleInfo = rules[i];
                // Write the fixed fields
                writer.WriteLine("<tr><td class=\"ruleName\">");  // Rule name & importance
                writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : System.Web.HttpUtility.HtmlEncode(ruleInfo.Name));
                writer.WriteLine("</td><td>");
                writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : System.Web.HttpUtility.HtmlEncode(FieldValuesInfo.GetDisplayValue("pc_alert_level", ruleInfo.Importance.ToString())));
                string logsStr = "";
                for (int j = 0; j < ruleInfo.EventsLogsIds.Count; j++)
                {
                    // Every log id on a rule must exist in the map. An unknown id throws, and that
                    // ends the whole export.
                    logsStr += m_logsMap[ruleInfo.EventsLogsIds[j]].LogName;
                    if (j < ruleInfo.EventsLogsIds.Count - 1) logsStr += ";";
                }
                writer.WriteLine("</td><td>");
                writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : System.Web.HttpUtility.HtmlEncode(logsStr));  // Logs
                writer.WriteLine("</td><td>");
                writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : System.Web.HttpUtility.HtmlEncode(GetEventIDS(ruleInfo.Filter)));  // Event ids
                writer.WriteLine("</td><td>");

                writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : System.Web.HttpUtility.HtmlEncode(GetSource(ruleInfo.Filter)));    // Source
                writer.WriteLine("</td><td>");
                writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : System.Web.HttpUtility.HtmlEncode(GetCategory(ruleInfo.Filter)));  // Category
                writer.WriteLine("</td><td>");
                writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : System.Web.HttpUtility.HtmlEncode(GetUser(ruleInfo.Filter)));      // User
                writer.WriteLine("</td><td>");
                writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : System.Web.HttpUtility.HtmlEncode(GetType(ruleInfo.Filter)));      // Type
                writer.WriteLine("</td><td>");
                // The advanced column lists every filter line, including the event id, source,
                // category, user and type lines that also have their own columns.
                writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : System.Web.HttpUtility.HtmlEncode(CreateFilterExpression(ruleInfo.Filter)));    // Advanced

                // If there is no action profile, do not write anything out
                if (ruleInfo.ActionProfile != null)
                {
                    writer.WriteLine("</td><td>");
                    // Without parentheses, the nested conditional reads as shouldLimitToFive ?
                    // warning : (Archive ? "Yes" : "No").
                    writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : ruleInfo.ActionProfile.Archive ? "Yes" : "No");       // Archive
                    writer.WriteLine("</td><td>");
                    writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : System.Web.HttpUtility.HtmlEncode(GetEmailUsersAndGroupsList(ruleInfo.ActionProfile))); // Mailto
                }
                else
                {
                    // Rules without an action profile always print No and Nobody, even in masked
                    // evaluation rows.
                    writer.WriteLine("</td><td>" + "No" + "</td><td>" + "Nobody");
                }
                    
                writer.WriteLine("</td><td>");
                writer.WriteLine(shouldLimitToFive ? "<span class=\"evaluationWarning\">Limited output</span>" : ruleInfo.EnableThreshold ? "Enabled" : "Disabled");   // Threshold
                writer.WriteLine("</td></tr>");
                if (i < rules.Count - 1)
                {
                    // The colspan of 12 must equal the total column count built by
                    // CreateWindowsTableHeader.
                    writer.WriteLine("<tr><td colspan=\"12\">&nbsp;</td></tr>");
                }
            } // For

            writer.WriteLine("</table>");
        }

        /// <summary>
        /// If enabled, generates a list of users and groups for which to send Emails if an alert matches a ruleset.
        /// </summary>
        /// <param name="actProfile">The ActionProfile containing the settings for Email notification.</param>
        /// <returns>A string containing the list of users and groups</returns>
        public static string GetEmailUsersAndGroupsList(ActionProfile actProfile)
        {
            if (actProfile.SendEmailNotification)
            {
                // Mail is sent to some users, generate that part of the resultant string
                List<string> usersAndGroupsNames;
                UsersManager usersManager = new UsersManager();
                usersAndGroupsNames = new List<string>();
                foreach (Guid id in actProfile.EmailNotificationGroups)
                {
                    Group group = usersManager.GetGroupById(id);
                    // Groups that no longer exist are skipped, so a deleted group simply drops out
                    // of the list.
                    if (group != null) usersAndGroupsNames.Add(group.Name);
                }
                foreach (Guid id in actProfile.EmailNotificationUsers)
                {
                    User user = usersManager.GetUserById(id);
                    // Group names are listed first, then user names, joined with commas. If
                    // nothing resolves, the result is an empty string rather than "Nobody".
                    if (user != null && user.Name != null) usersAndGroupsNames.Add(user.Name);
                }

                string result = "";

                for (int i = 0; i < usersAndGroupsNames.Count; i++)
                {
                    result += usersAndGroupsNames[i];
                    if (i < usersAndGroupsNames.Count - 1) result += ",";
                }
                return result;
            }
            else
                return "Nobody";
        }

        /// <summary>
        /// Builds an SQL expression representing the list of conditions in a given Filter object.
        /// </summary>
        /// <param name="filter">A Filter object representing a filter the expression of which is required.</param>
        /// <returns>A string containing the SQL expression.</returns>
        public static string CreateFilterExpression(Filter filter)
        {
            string result = "";

            for (int i = 0; i < filter.Lines.Count; i++)
            {
                FilterLine currLine = filter.Lines.GetAt(i);
                // Adds as many opening brackets as the line declares to the left of the expression
                // built so far.
                result = result.PadLeft(result.Length + currLine.OpenBracketsCount, '(');
                if (currLine.IsExtended)
                result = result + currLine.FieldName;
                else
                result = result + currLine.SqlFieldName;
                // The operator and the link word are printed with their enum names, not as SQL
                // symbols.
                result = result + " " + currLine.FieldOperator.ToString() + " ";

                // The value is always quoted, whatever the field type.
                result = result + "\"" + currLine.Value + "\"";

                result = result.PadRight(result.Length + currLine.ClosedBracketsCount, ')');

                // The link operator is written only between lines, never after the last one.
                if (i < filter.Lines.Count - 1)
                    result = result + " " + currLine.LineLinkOperator.ToString() + " ";
            }
            return result;
        }

        /// <summary>
        /// Returns a string containing all the eventids found in the advanced settings
        /// </summary>
        /// <param name="filter">A Filter object representing a filter the EventIDS of which are required</param>
        /// <returns>A string containing the event ids</returns>
        public static string GetEventIDS(Filter filter)
        {
            string result = "";
            for (int i = 0; i < filter.Lines.Count; i++)
            {
                FilterLine currLine = filter.Lines.GetAt(i);
                // Field names are compared without regard to case. Lines for other fields are
                // ignored here and appear only in the advanced column.
                if (string.Compare("EVENTID", currLine.SqlFieldName, true) == 0)
                {
                    if (currLine.FieldOperator == FieldOperator.Is)
                    {
                        // For example, lines "EventID Is 4624" and "EventID Is 4625" give
                        // "4624,4625".
                        result = result + currLine.Value + ",";
                    }
                    else if (currLine.FieldOperator == FieldOperator.GreaterThan)
                    {
                        // For example, a GreaterThan line with the value 100 adds "99,". A value
                        // that is not an integer makes int.Parse throw, which ends the export.
                        result = result + (int.Parse(currLine.Value) - 1).ToString() + ",";
                    }
                    else if (currLine.FieldOperator == FieldOperator.LessThan)
                    {
                        // For example, a LessThan line with the value 200 adds "201-".
                        result = result + (int.Parse(currLine.Value) + 1).ToString() + "-";
                    }
                }
            }

            if (result.Length > 0)
            {
                // Removes the one trailing separator. If no event id lines exist, the result is
                // "All".
                result = result.Remove(result.Length - 1);
                return result;
            }
            return "All";
        }

        /// <summary>
        /// Returns the source in the advanced settings. Should there not be one, returns "All"
        /// </summary>
        /// <param name="filter">A Filter object representing a filter the Source is required</param>
        /// <returns>A string containing the Source</returns>
        public static string GetSource(Filter filter)
        {
            string result = "";
            for (int i = 0; i < filter.Lines.Count; i++)
            {
                FilterLine currLine = filter.Lines.GetAt(i);
                if (string.Compare("SOURCE", currLine.SqlFieldName, true) == 0)
                {
                    // Values are listed in the order of the filter lines, and duplicates are kept.
                    result = result + currLine.Value + ",";
                }
            }

            if (result.Length > 0)
            {
                result = result.Remove(result.Length - 1);
                return result;
            }
            return "All";
        }

        /// <summary>
        /// Returns the username in the advanced settings. Should there not be one, returns "All"
        /// </summary>
        /// <param name="filter">A Filter object representing a filter the Username is required</param>
        /// <returns>A string containing the Username</returns>
        public static string GetUser(Filter filter)
        {
            string result = "";
            for (int i = 0; i < filter.Lines.Count; i++)
            {
                FilterLine currLine = filter.Lines.GetAt(i);
                if (string.Compare("USERNAME", currLine.SqlFieldName, true) == 0)
                {
                    // Values are listed in the order of the filter lines, and duplicates are kept.
                    result = result + currLine.Value + ",";
                }
            }

            if (result.Length > 0)
            {
                result = result.Remove(result.Length - 1);
                return result;
            }
            return "All";
        }

        /// <summary>
        /// Returns the event type in the advanced settings. Should there not be one, returns "All"
        /// </summary>
        /// <param name="filter">A Filter object representing a filter the Type is required</param>
        /// <returns>A string containing the Type</returns>
        public static string GetType(Filter filter)
        {
            string result;
            ResStrings resStrings = new ResStrings();
            resStrings.SetModule("selmcrmi");
            result = "";
            for (int i = 0; i < filter.Lines.Count; i++)
            {
                FilterLine currLine = filter.Lines.GetAt(i);
                if (string.Compare("TYPE", currLine.SqlFieldName, true) == 0)
                {
                    // The stored type code is translated into its display name through the "type"
                    // field table.
                    result += FieldValuesInfo.GetDisplayValue("type", currLine.Value) + ",";
                }
            }

            if (result.Length > 0)
            {
                result = result.Remove(result.Length - 1);
                return result;
            }
            return "All";
        }

        /// <summary>
        /// Returns the category in the advanced settings. Should there not be one, returns "All"
        /// </summary>
        /// <param name="filter">A Filter object representing a filter the Category is required</param>
        /// <returns>A string containing the Category</returns>
        public static string GetCategory(Filter filter)
        {
            string result = "";
            for (int i = 0; i < filter.Lines.Count; i++)
            {
                FilterLine currLine = filter.Lines.GetAt(i);
                if (string.Compare("CATEGORY", currLine.SqlFieldName, true) == 0)
                {
                    // Values are listed in the order of the filter lines, and duplicates are kept.
                    result = result + currLine.Value + ",";
                }
            }

            if (result.Length > 0)
            {
                result = result.Remove(result.Length - 1);
                return result;
            }
            return "All";
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// Return a transformed string that does not contain any character that would not be compatible with the Windows filesystem
        /// </summary>
        /// <param name="str">A string - presumably the name of a profile group</param>
        /// <returns>A copy of str, that has been transformed so as to contain only valid characters for the Windows filesystem</returns>
        private static string SanitizeString(string str)
        {
            // Every character that is not allowed in a Windows file name is replaced with '-'.
            // For example, "Web/IIS" becomes "Web-IIS".
            // The set is written out because Path.GetInvalidFileNameChars gives only '/' under Mono.
            foreach (char c in "/\\:*?\"<>|") str = str.Replace(c, '-');
            return str;
        }

        /// <summary>
        /// If the output folder already exists, generate a new name for the existing folder so that we can create the export folder
        /// </summary>
        /// <returns>A string containing the output folder with a random component in its name</returns>
        private static string GenerateBackupFolder()
        {
            // The GUID suffix makes every backup name unique, so repeated runs on the same day
            // never collide.
            return m_exportFolder + "_old_" + Guid.NewGuid().ToString();
        }
        #endregion
        #region HTML helper methods

        /// <summary>
        /// Generate a link to a profile
        /// </summary>
        /// <param name="profile">The profile for which to create the link</param>
        /// <returns>A string containing a Html anchor including a link to the correct part of the Html report</returns>
        private static string CreateProfileLink(Profile profile)
        {
            // The same replacement as in the profile export, so the link points at the file name
            // that was actually written.
            string name = SanitizeString(profile.Name);
            ProfileFolder folder = m_profilesMgr.GetFolderById(profile.FolderId);
            // The backslash is kept in the href, where browsers on Windows treat it as a path
            // separator.
            name = folder.Name + "\\" + name;
            string linkPrefix; // For the type
            switch (profile.Type)
            {
                case ProfileType.WindowsRuleSet:
                    linkPrefix = "Windows";
                    break;
                case ProfileType.W3CRuleSet:
                    linkPrefix = "W3C";
                    break;
                case ProfileType.SyslogRuleSet:
                    linkPrefix = "Syslog";
                    break;
                case ProfileType.SNMPRuleSet:
                    linkPrefix = "SNMP";
                    break;
                // An unknown type gives an empty prefix, and the link then points to a type folder
                // that the export never creates.
                default:
                    linkPrefix = "";
                    break;
            }
            // The href is built from a relative path, so it works only from pages in the export
            // root, such as computers.html.
            name = String.Format("<a href=\"RuleSets\\{1}\\{0}.html\" target=\"_blank\">{2}</a>", System.Web.HttpUtility.HtmlAttributeEncode(name), linkPrefix, System.Web.HttpUtility.HtmlEncode(name));
            return name;
        }


        /// <summary>
        /// Output a Html header that contains the LANDETRO logo.
        /// </summary>
        /// <param name="writer">A writer with which to output the Html</param>
        /// <param name="text">The title of the report, which will appear at the right of the logo</param>
        private static void GenerateReportHeader(HtmlTextWriter writer, string text)
        {
            // The title is HTML-encoded here, so callers pass raw names.
            writer.WriteLine("<div class=\"logoAndTitle\">" + System.Web.HttpUtility.HtmlEncode(text) + "</div><hr />");
        }

        /// <summary>
        /// Initialise the CSS style to be used in the Html report.
        /// </summary>
        /// <returns>A string containing the CSS style for the generated report</returns>
        private static string CreateStyle()
        {
            string style = "<style>";
            style += "thead{font-family: tahoma;font-size: 12px;font-weight: bold;text-align:center;}";
            style += "table{font-family: tahoma;font-size: 12px;width:100%;border-width:1px;border-style:solid;border-collapse:collapse}";
            style += "td{border-width:1px;border-style:solid;}";
            style += "tr{border-width:1px;border-style:solid;}";
            style += "hr{height:1px;border-width:1p;border-style:solid;color:#000000}";
            style += ".ruleName{width:150px}";
            style += ".importance{}";
            style += ".logfiles{}";
            style += ".conditions{}";
            style += ".actions{}";
            // The logo is loaded by a relative URL, which is why each folder that holds pages
            // needs its own copy of the GIF.
            style += ".logoAndTitle{text-align:right;background-image:url(LANDETRO_EventsManager_logo-70.gif);background-repeat:no-repeat;font-family: tahoma;font-size: 22px;font-weight: bold;height:40px}";
            style += ".profileName{font-family: tahoma;font-size: 14px;font-weight: bold;text-align:center;}";
            style += ".evaluationWarning{ font-family: tahoma;font-size: 12px; color:red }";
            style += "</style>";
            return style;
        }
        #endregion
    }
}

/*
 * Decides when to send the daily digest e-mail and builds it. CheckDigest picks users who receive
 * daily digests and whose send time of day has passed, recording each in digestLastTimePerUser so
 * they are picked at most once per 24-hour window. It fills the template prepared by
 * LoadBodyTemplate with critical and high counts from a DevXChart and saves the chart image when
 * any exist. It then hands an XML alert to the service provider. lastDigestTime is read from and
 * written back to the shared service state.
 */
using System;
using System.Data;
using System.Collections;
using AlveLix;
using System.Text;
using System.IO;

namespace digester
{
    public class DigestEngine
    {
        /// <summary>
        /// Receives the finished alert through ProcessData.
        /// </summary>
        protected IPluginInterface serviceProvider;

        /// <summary>
        /// Time of the last digest handed off; CheckDigest returns at once when called within 10
        /// seconds of it.
        /// </summary>
        protected DateTime lastDigestTime = new DateTime(1980, 1, 1);
        /// <summary>
        /// Maps user Id to today's date at that user's send time, set when the user is picked;
        /// synchronized and held only in memory.
        /// </summary>
        protected Hashtable digestLastTimePerUser = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// Template with literal braces doubled and markers turned into format items; stays null
        /// until a load succeeds.
        /// </summary>
        private string digestTemplate;
        
        public DigestEngine(IPluginInterface spReference)
        {
            serviceProvider = spReference;
            lastDigestTime = selmcrmi.ServiceState.ServiceStateVars.LastDigestDate;
            LANDETROLog.LogInfo("Last digest time: {0}", lastDigestTime.ToString("F"));
            LoadBodyTemplate();
        }
        /// <summary>
        /// Turns the HTML template into a format string. Literal braces are doubled first, then !~
        /// and ~! become format braces; for example, "p{color:red}" stays literal while "!~2~!"
        /// becomes {2}, the critical count. Converting the markers first would double them too.
        /// CheckDigest reloads the template when it is still empty.
        /// </summary>
        private void LoadBodyTemplate()
        {
            try
            {
                StreamReader rdTemplate = new StreamReader(selmcrmi.Config.GeneralFolder + "\\DailyMail.html");
                digestTemplate = rdTemplate.ReadToEnd();
                digestTemplate = digestTemplate.Replace("{", "{{");
                digestTemplate = digestTemplate.Replace("}", "}}");
                digestTemplate = digestTemplate.Replace("!~", "{");
                digestTemplate = digestTemplate.Replace("~!", "}");
                rdTemplate.Close();
            }catch(Exception e){
                LANDETROLog.LogError("ERROR: error loading the digest body template: {0}, {1}", e.Message, e.InnerException != null ? e.InnerException.Message : "");
            }
        
        }
        /// <summary>
        /// Each call rechecks all users; the template, counts, image and alert are only built when
        /// at least one user is due.
        /// </summary>
        public void CheckDigest()
        {
            try
            {
                //verifica se ja deveria ter sido enviado um e-mail moderado, ignora se for tempo de muitos eventos ou se próximo do ultimo acesso
                TimeSpan timeSpan;
                timeSpan = DateTime.Now - lastDigestTime;
                if (timeSpan.TotalSeconds < 10.0)
                {
                    return;
                }

                selmcrmi.UsersSettings.UsersManager man = new selmcrmi.UsersSettings.UsersManager();
                DateTime userLastDate = new DateTime(1980, 1, 1);
                StringBuilder users = new StringBuilder();

                foreach (selmcrmi.UsersSettings.User u in man.GetUsers())
                {
                    // Reset per user so one user's stored date never carries over to the next.
                    userLastDate = new DateTime(1980, 1, 1);
                    if (u.ReceivesDailyDigests == true)
                    {
                        if (digestLastTimePerUser.ContainsKey(u.Id))
                        {
                            userLastDate = (DateTime)digestLastTimePerUser[u.Id];
                        }

                        //evita enviar primeira vez/todos ao mesmo tempo.
                        //só envia quando já passou da hora e ainda não enviou para aquele usuário
                        if (DateTime.Now.TimeOfDay >= u.DailyDigestSendTime.TimeOfDay)
                        {
                            //ignora caso ja tenha sido processado para o usuário nas ultimas horas
                            if (userLastDate.Hour == u.DailyDigestSendTime.Hour
                                && userLastDate.Minute == u.DailyDigestSendTime.Minute
                                && userLastDate.Second == u.DailyDigestSendTime.Second
                                && (DateTime.Now - userLastDate).TotalHours < 24)
                            {
                                // Example with send time 08:00:00: picked at 08:00:05 with
                                // 08:00:00 stored, skipped at 09:00 the same day, and picked again
                                // the next day from 08:00:00 on. Changing the send time breaks the
                                // match and allows a second digest that day.
                                continue;
                            }

                            userLastDate = DateTime.Now;
                            // Stores today's date at the scheduled time rather than the current
                            // time, so the next window is measured from the schedule. Users are
                            // recorded before the digest is built, so an early return or error
                            // below still counts as their pick for that window.
                            userLastDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, u.DailyDigestSendTime.Hour, u.DailyDigestSendTime.Minute, u.DailyDigestSendTime.Second);
                            digestLastTimePerUser[u.Id] = userLastDate;
                            LANDETROLog.LogInfo("Found user to notify {0}, id {1}", u.Name, u.Id.ToString());
                            
                            // Builds a comma-separated Id list such as 3,7,12 for the users
                            // element.
                            if (users.Length == 0)
                            {
                                users.Append(u.Id.ToString());
                            }
                            else
                            {
                                users.AppendFormat(",{0}", u.Id.ToString());
                            }
                        }
                    }
                }
                //verifica se sobrou alguém
                if (users.Length == 0)
                    return;

                LANDETROLog.LogInfo("Preparing digest. Last digest time was {0}", lastDigestTime.ToLongDateString());

                if (string.IsNullOrEmpty(digestTemplate)) {
                    LANDETROLog.LogInfo("Body template not loaded yet. Attempting to reload..");
                    LoadBodyTemplate();
                    if (string.IsNullOrEmpty(digestTemplate)) {
                        LANDETROLog.LogWarning("Attempt to reload body template failed. Digest will not be sent");
                        return;
                    }
                }

                selmcrmi.ResStrings myRes = new selmcrmi.ResStrings();
                myRes.SetModule("alerter");

                DateTime timeRef = DateTime.Now;
                
                // Constructing the chart runs its query and sizing, and GetCriticals then reuses
                // its connection.
                DevXChart chart = new DevXChart();

                int critNum, highNum;
                if (!chart.GetCriticals(out critNum, out highNum, timeRef))
                {
                    LANDETROLog.LogWarning("ERROR: could not get the critical events count. Digest will be aborted");
                    return;
                }

                string body = digestTemplate;

                // Format items: {0} timeRef and {1} one day earlier, both in full date/time form,
                // {2} the critical count, {3} the high count; a template item beyond {3} throws
                // into the outer catch.
                string body2 = string.Format(body,timeRef.ToString("F"), timeRef.AddDays(-1).ToString("F"), critNum, highNum);

                if ((critNum + highNum) > 0)
                {
                    // The image goes to a fixed path and replaces any earlier one; a failed delete
                    // is logged and the save still runs.
                    try { File.Delete(selmcrmi.Config.DataFolder_Operational + "\\esmGraph.jpg"); }catch(Exception e){
                        LANDETROLog.LogError("Error deleting digest graph: {0}, {1}", e.Message, e.InnerException != null ? e.InnerException.Message : "");                    
                    }
                    chart.SaveToImage(selmcrmi.Config.DataFolder_Operational + "\\esmGraph.jpg");
                    chart = null;
                }
                else
                {
                    LANDETROLog.LogInfo("No critical and high importance events found at the moment");
                    // Hides image tags by opening an HTML comment, which runs up to the next -->
                    // in the body.
                    body2 = body2.Replace("<img src", "<!--img src"); //i cant use a string.Format here ...
                }

                StringBuilder sb = new StringBuilder();
                if (body2.Length > 0)
                {
                    // Subject and body sit in CDATA sections so their HTML needs no XML escaping.
                    sb.Append("<alert type=\"email\">\n");
                    sb.Append("<users>" + users.ToString() + "</users>\n");
                    sb.Append("<groups></groups>\n");
                    sb.Append("<message_subject><![CDATA[" + string.Format(myRes.GetString("IDS_DIGEST_EMAIL_SUBJECT"),DateTime.Now.ToLongDateString()) + "]]></message_subject>\n");
                    sb.Append("<body><![CDATA[" + body2 + "]]></body>\n");
                    sb.Append("<send_html_email>true</send_html_email>\n");
                    sb.Append("</alert>");
                    
                    if (sb.Length > 0)
                    {
                        serviceProvider.ProcessData("TextSendAlert", sb.ToString(), false, "Main", false);
                        // lastDigestTime moves only after the hand-off and is stored in the
                        // service state that the constructor reads.
                        lastDigestTime = DateTime.Now;
                        selmcrmi.ServiceState.ServiceStateVars.LastDigestDate = lastDigestTime;
                        LANDETROLog.LogInfo("Sent digest at {0}", lastDigestTime.ToLongTimeString());
                    }
                }




            }
            catch (Exception exc)
            {
                LANDETROLog.LogException(exc);
            }
        }

    }
}

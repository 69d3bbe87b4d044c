/*
 * Rebuilds Windows event XML from two packed tag strings. GetXML runs the same loop for two
 * passes. The first pass reads the system tag string and maps its values by position onto the
 * TagList names to emit the System element. The second pass reads the extended tag string, places
 * each value at its numbered group, and substitutes the values into an event data template as %1,
 * %2 and so on. The search position, value table and counters are reset between passes, and
 * "</Event>" is appended when anything was produced.
 */
using System;
using System.Collections;
using System.Text;

/// <summary>
/// Holds the names of the system values in the order they appear in the system tag string; GetXML
/// maps the n-th value to the n-th name.
/// </summary>
public class TagList : ArrayList
{
    public TagList()
    {
        this.Add("Name");
        this.Add("Guid");
        this.Add("EventSourceName");
        this.Add("EventID");
        this.Add("Qualifiers");
        this.Add("Level");
        this.Add("Task");
        this.Add("Opcode");
        this.Add("Keywords");
        this.Add("SystemTime");
        this.Add("EventRecordID");
        this.Add("ActivityID");
        this.Add("RelatedActivityID");
        this.Add("ProcessID");
        this.Add("ThreadID");
        this.Add("Channel");
        this.Add("Computer");
        this.Add("UserSID");
        this.Add("Version");
    }
}

internal static class XMLComposer
{
    private static TagList XMLTags = new TagList();
    public static string GetXML(string sysEventInfo, string source, string strExtTags, string eventTemplate)
    {
        string rslt = "<Event xmlns=\"http://schemas.microsoft.com/win/2004/08/events/event\"><System>";
        string val, tag;

        StringBuilder sb = new StringBuilder();

        int start = 0;
        // State carried through the loop: start is the search position, tagsCounter picks the
        // TagList name, tfList holds the current pass's values, and currGroup and maxGroup track
        // numbered groups in the second pass.
        int eop = -1;
        int tagsCounter = 0; 
        Hashtable tfList = new Hashtable();
        int sectionCounter = 0;
        string source1 = sysEventInfo;

        int currGroup = 1;
        int maxGroup = 0;
        
        // Each iteration either consumes one entry and continues, or, when no entry is left, emits
        // the section for the current pass and switches to the next input.
        do
        {
            tag = "%@";
            start = source1.IndexOf(tag, start);
            if (start >= 0)
            {
                start += tag.Length;
                // An entry's value is the text after the second '@' up to the next '~'. Trace: in
                // "%@03@abc~03~%" the second '@' is at 4 and the '~' at 8, so Substring(5, 3)
                // gives "abc".
                start = source1.IndexOf("@", start);
                if (start >= 0)
                {
                    start++;
                    eop = source1.IndexOf("~", start);
                    if (eop >= 0)
                    {
                        val = source1.Substring(start, eop - start);
                        // end parse data part
                        if (sectionCounter == 0)
                        {
                            //parse system info part section
                            tfList.Add(XMLTags[tagsCounter++].ToString(), val);
                            // In a do-while, continue jumps to the always-true condition, so
                            // scanning resumes from the current position.
                            continue;
                        }
                        else
                        {
                            //parse section
                            tagsCounter++;
                            // Groups are numbered 1..maxGroup, but ids may have gaps. Starting at
                            // currGroup, each id whose "NN~%" is absent from the string gets an
                            // empty value until a present one takes this value. Example: with only
                            // 01 and 03 present, the first value goes to "1", and the second
                            // stores "" under "2" and itself under "3".
                            for (int i = currGroup; i <= maxGroup; i++)
                            { 
                                 string gg =  i.ToString("00") + "~%";
                                 if (source1.IndexOf(gg) > -1)
                                 {
                                     tfList.Add(i.ToString(),val);
                                     currGroup = i + 1;
                                     break;
                                 }
                                 else
                                 {
                                     tfList.Add(i.ToString(),"");
                                 }
                            }
                            continue;
                        }
                    }

                }
            }

            // In the first pass, the System element is built only when values were found;
            // otherwise the event data branch runs.
            if (sectionCounter == 0 && tfList.Count > 0)
            {
                // build system info event section
                sb.Append("<Event xmlns=\"http://schemas.microsoft.com/win/2004/08/events/event\"><System>");

                bool isClassicLogFormat = false;

                // Provider Name and Guid attribute
                sb.AppendFormat("<Provider Name=\"{0}\"", (string)tfList["Name"]);
                // An empty or missing Guid marks a classic log event: the Guid and EventSourceName
                // attributes, Version, Opcode, Correlation and Execution are all left out.
                if ( tfList["Guid"] == null || ((string)tfList["Guid"]).Length == 0)
                {
                    isClassicLogFormat  = true;
                }
                else
                {
                    // The tripled braces in the format emit literal braces around the GUID.
                    sb.AppendFormat(" Guid=\"{{{0}}}\"", (string)tfList["Guid"]);
                    if( ((string)tfList["EventSourceName"]).Length > 0)
                    {
                        sb.AppendFormat(" EventSourceName=\"{0}\"", (string)tfList["EventSourceName"]);
                    }
                }
                    
                sb.AppendFormat("/>");
                // EventID and Qualifiers attribute
                sb.AppendFormat("<EventID");
                if (tfList["Qualifiers"] != null && ((string)tfList["Qualifiers"]).Length > 0)
                {
                    sb.AppendFormat(" Qualifiers=\"{0}\"", (string)tfList["Qualifiers"]);
                }
                sb.AppendFormat(">{0}</EventID>", (string)tfList["EventID"]);
                // Version not in Classic log format
                if (!isClassicLogFormat)
                {
                    sb.AppendFormat("<Version>{0}</Version>", (string)tfList["Version"]);
                }
                sb.AppendFormat("<Level>{0}</Level>", (string)tfList["Level"]);
                sb.AppendFormat("<Task>{0}</Task>", (string)tfList["Task"]);
                if (!isClassicLogFormat)
                {
                    sb.AppendFormat("<Opcode>{0}</Opcode>", (string)tfList["Opcode"]);
                }
                sb.AppendFormat("<Keywords>{0}</Keywords>", (string)tfList["Keywords"]);
                sb.AppendFormat("<TimeCreated SystemTime=\"{0}\"/>", (string)tfList["SystemTime"]);
                sb.AppendFormat("<EventRecordID>{0}</EventRecordID>", (string)tfList["EventRecordID"]);
                // Correlation tag not in Classic log
                if (!isClassicLogFormat)
                {
                    sb.AppendFormat("<Correlation");
                    if (((string)tfList["ActivityID"]).Length != 0)
                    {
                        sb.AppendFormat(" ActivityID=\"{0}\"", (string)tfList["ActivityID"]);
                    }
                    if (((string)tfList["RelatedActivityID"]).Length != 0)
                    {
                        sb.AppendFormat(" RelatedActivityID=\"{0}\"", (string)tfList["RelatedActivityID"]);
                    }
                    sb.AppendFormat("/>");
                }
                // Process ID and/or Thread ID not in Classic log
                if (!isClassicLogFormat)
                {
                    sb.AppendFormat("<Execution");
                    if (((string)tfList["ProcessID"]).Length != 0)
                    {
                        sb.AppendFormat(" ProcessID=\"{0}\"", (string)tfList["ProcessID"]);
                    }
                    if (((string)tfList["ThreadID"]).Length != 0)
                    {
                        sb.AppendFormat(" ThreadID=\"{0}\"", (string)tfList["ThreadID"]);
                    }
                    sb.AppendFormat("/>");
                }
               
                sb.AppendFormat("<Channel>{0}</Channel>", (string)tfList["Channel"]);
                sb.AppendFormat("<Computer>{0}</Computer>", (string)tfList["Computer"]);
                sb.AppendFormat("<Security");
                if (((string)tfList["UserSID"]).Length != 0)
                {
                    sb.AppendFormat(" UserSID=\"{0}\"", (string)tfList["UserSID"]);
                }
                sb.AppendFormat("/>");
                 
                sb.Append("</System>");
            }
            else
            {
                // Build event data section

                val = eventTemplate;
                // An extended id starting with D or E replaces the row's template with a fixed
                // DebugData or ProcessingErrorData layout.
                if (strExtTags.IndexOf("%@D") > -1)
                {
                    val = "<DebugData><UserTime>%1</UserTime><KernelTime>%2</KernelTime><SequenceNumber>%3</SequenceNumber><FlagName>%4</FlagName><LevelName>%5</LevelName><Component>%6</Component><SubComponent>%7</SubComponent><FileLine>%8</FileLine><Message>%9</Message><other>%10</other></DebugData>";
                }
                else if (strExtTags.IndexOf("%@E") > -1)
                {
                    val = "<ProcessingErrorData><ErrorCode>%1</ErrorCode><DataItemName>%2</DataItemName><EventPayload>%3</EventPayload><other>%4</other></ProcessingErrorData>";
                }
                     
                // Replaces from the highest number down, so %10 is filled before %1 could consume
                // its prefix. The keys are group numbers as strings.
                for ( int i = tfList.Count; i >0 ; i--)
                {
                    tag = "%" + i.ToString();
                    val = val.Replace(tag, (string)tfList[i.ToString()]);
                }
                sb.Append(val);
            }
            
            tfList.Clear();
            // The second pass scans the extended tag string from its start with an empty value
            // table.
            source1 = strExtTags; 
          
            sectionCounter++;
            start = 0;
            tagsCounter = 0;
            // maxGroup is the last run of digits in the extended string, which is the id of its
            // final entry. Example: a string ending in "%@03@y~03~%" is scanned backwards,
            // collecting "30"; reversed, that gives "03", so maxGroup becomes 3. With no digits,
            // maxGroup is 0 and the second pass stores no values.
            if (sectionCounter == 1 )
            {
                string val2 = "";
                string val3 = "";
                bool fCounting = false;
                int pos2 = 0;
                pos2 = source1.Length - 1;
                for (; pos2>=0; pos2--)
                {
                    if (source1[pos2] >= '0' && source1[pos2] <= '9')
                    {
                        fCounting = true;
                        val2 += source1[pos2];
                        continue;
                    }
                    
                    if (fCounting)
                    {
                        break;
                    }
                }

                for (pos2 = val2.Length - 1; pos2 >= 0; pos2--)
                {
                    val3 += val2[pos2];
                }

                if (val3.Length > 0)
                {
                    maxGroup = Convert.ToInt32(val3);
                }
                else
                {
                    maxGroup = 0;
                }
             }
            
            
            // Only two passes run: once the extended tags have been handled, the loop ends.
            if (sectionCounter >= 2)
            {
                break;
            }

        } while (true);

        // The closing tag is added only when some section was written; otherwise an empty string
        // is returned.
        if ( sb.Length > 0)
        {
            sb.Append("</Event>");
        }
        rslt = sb.ToString();

        return rslt;
    }

}

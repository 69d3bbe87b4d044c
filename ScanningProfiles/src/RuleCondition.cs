/*
 * Turns rule conditions to and from UTF-16 XML strings and builds filter lines for syslog rules.
 * RuleCondition serializes itself or a subclass such as SyslogCondition through XmlSerializer for
 * a caller-given type. SyslogEventsParser collects comma-separated messages, processes and
 * computers plus severity, facility and extended lines. GetFilter then writes them into a Filter:
 * values of one field are ORed inside brackets and each group is ANDed to the next.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System;
using System.Xml.Serialization;
using System.Text;
using selmcrmi.FiltersSettings;

namespace ScanningProfiles
{
	public class RuleCondition
	{
		public RuleCondition()
		{
		}

		// convert from array of bytes into string 

		private static string ByteArrayToString(byte[] characters)
		{
			UnicodeEncoding encoding=new UnicodeEncoding();
			string constructedString =encoding.GetString(characters);
			return (constructedString);
		}
        
		//convert a string into an array of bytes

		private static byte[] StringToByteArray(string xmlString)
		{
			UnicodeEncoding encoding=new UnicodeEncoding();
			if(xmlString!=null)
			{
				byte[] bytes =encoding.GetBytes(xmlString);
				return(bytes);
			}
			else
			{
				return new byte[0];
			}       
		}

		/// <summary>
		/// The type argument is the runtime type to write, so subclass fields are included. The XML
		/// is written to a memory stream in UTF-16 and the bytes are decoded back into a string.
		/// Any failure is logged and yields an empty string rather than an exception.
		/// </summary>
		public static string Serialize(RuleCondition ruleCondition, Type type)
		{
			try
			{
				string output = null;

				// serialize it
				MemoryStream ms = new MemoryStream();

				// create an instance of the XmlSerializer that will serialize the current object
				XmlSerializer x = new XmlSerializer(type);
			
				// Use an XmlTextWriter with a memory stream, not a string writer
				// because you need to set the unicode encoding
				XmlTextWriter tw = new XmlTextWriter(ms, Encoding.Unicode);
			
				// serialize the current objet into the memory stream
				x.Serialize(tw, ruleCondition);

				// get the stream back
				ms=(MemoryStream)tw.BaseStream;

				output = ByteArrayToString(ms.ToArray());

				return output;
			}
			catch (Exception e)
			{
				LANDETROLog.LogError("Failed to serialize condition object " + e.Message);
				return "";
			}
		}

		/// <summary>
		/// Null or empty input gives null. The string is re-encoded as UTF-16 bytes to match
		/// Serialize. Parse errors are not caught here, and a result that is not a RuleCondition
		/// comes back as null.
		/// </summary>
		public static RuleCondition Deserialize(string xmlizedString, Type type) 
		{
			if (!String.IsNullOrEmpty(xmlizedString))
			{
				XmlSerializer xs = new XmlSerializer(type);

				MemoryStream memoryStream = new MemoryStream(StringToByteArray(xmlizedString));
				XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, 
					Encoding.Unicode); 

				return xs.Deserialize(memoryStream) as RuleCondition;
			}
			return null;
		}
	}

	public class SyslogCondition:RuleCondition
	{
		private string message;
		private string process;
		private string computer;
		private int severity;
		private int facility;
		private List<WindowsFilterLine> extendedFilters;

		public string Message
		{
			get
			{
				return message;
			}
			set
			{
				this.message = value;
			}
		}
		public string Process
		{
			get
			{
				return process;
			}
			set
			{
				this.process = value;
			}
		}
		public string Computer
		{
			get
			{
				// A missing computer reads as empty text, never null.
				if (computer == null)
				{
					return "";
				}
				return computer;
			}
			set
			{
				this.computer = value;
			}
		}
        public int Severity
		{
			get
			{
				return severity;
			}
			set
			{
				this.severity = value;
			}
		}

		public int Facility
		{
			get
			{
				return facility;
			}
			set
			{
				this.facility = value;
			}
		}
		public List<WindowsFilterLine> ExtendedFilters
		{
			get
			{
				return extendedFilters;
			}
			set
			{
				extendedFilters = value;
			}
		}
	}

	public class SyslogEventsParser
	{
		List<string> messageList;
		List<string> processList;
		List<string> computersList;
		int severity;
		int facility;
		List<WindowsFilterLine> extendedFilters;

		public SyslogEventsParser()
		{
			this.messageList = new List<string>();
			this.processList = new List<string>();
			this.computersList = new List<string>();
			// Zero is the default; -1 in either field means no line is added for it.
			this.severity = 0;
			this.facility = 0;
		}

		/// <summary>
		/// Each call replaces the earlier list. Entries are split on commas, trimmed, and blanks
		/// dropped: "error, warn,, " gives "error" and "warn". The input must not be null.
		/// </summary>
		public void AddMessages(string messages)
		{
			this.messageList.Clear();
			string[] tokens = messages.Split(",".ToCharArray());
			foreach (string messageLine in tokens)
			{
				if (messageLine.Trim().Length != 0)
				{
					this.messageList.Add(messageLine.Trim());
				}
			}
		}

		public void AddProcesses(string processes)
		{
			this.processList.Clear();
			string[] tokens = processes.Split(",".ToCharArray());
			foreach (string processLine in tokens)
			{
				if (processLine.Trim().Length != 0)
				{
					this.processList.Add(processLine.Trim());
				}
			}
		}

		public void AddComputers(string computers)
		{
			this.computersList.Clear();
			string[] tokens = computers.Split(",".ToCharArray());
			foreach (string computersLine in tokens)
			{
				if (computersLine.Trim().Length != 0)
				{
					this.computersList.Add(computersLine.Trim());
				}
			}
		}

		public void AddSeverity(int severity)
		{
			this.severity = severity;
		}

		public void AddFacility(int facility)
		{
			this.facility = facility;
		}

		/// <summary>
		/// A given filter is reused with its lines cleared; otherwise a new one is made. Groups are
		/// appended in a fixed order: message, process, computer, facility, severity, extended.
		/// </summary>
		public Filter GetFilter(Filter existingFilter)
		{
			Filter newFilter = existingFilter;

			if (newFilter == null)
			{
				newFilter = new Filter();
			}
			else
			{
				newFilter.Lines.Lines.Clear();
			}
			newFilter.IsRule = true;
			AddFilterMessage(ref newFilter);
			AddFilterProcess(ref newFilter);
			AddFilterComputers(ref newFilter);
			AddFilterFacility(ref newFilter);
			AddFilterSeverity(ref newFilter);
			AddFilterExtended(ref newFilter);
			return newFilter;
		}

		void AddFilterMessage(ref Filter filter)
		{
			AddGenericFilters(ref filter, "RAW_MESSAGE", this.messageList, FieldType.stringFieldType, FieldOperator.fielOperatorLike);
		}
		void AddFilterProcess(ref Filter filter)
		{
			AddGenericFilters(ref filter, "SOURCE_PROCESS", this.processList, FieldType.stringFieldType, FieldOperator.fielOperatorLike);
		}
		void AddFilterComputers(ref Filter filter)
		{
			AddGenericFilters(ref filter, "SOURCE_COMPUTER", this.computersList, FieldType.stringFieldType, FieldOperator.fielOperatorLike);
		}
		void AddFilterFacility(ref Filter filter)
		{
			// -1 skips the field; any other value adds one equality line linked by AND.
			if (facility != -1)
			{
				FilterLine line = GetFilterLine("FACILITY", this.facility.ToString(), FieldType.integerFieldType);
				line.LineLinkOperator = LineLinkOperator.lineLinkAND;
				filter.Lines.Add(line);
			}
		}

		void AddFilterSeverity(ref Filter filter)
		{
			if (severity != -1)
			{
				FilterLine line = GetFilterLine("SEVERITY", this.severity.ToString(), FieldType.integerFieldType);
				line.LineLinkOperator = LineLinkOperator.lineLinkAND;
				filter.Lines.Add(line);
			}
		}
		void AddFilterExtended(ref Filter filter)
		{
			if (extendedFilters != null)
			{
				FilterLine firstLine = null;
				FilterLine lastLine = null;
				foreach (WindowsFilterLine currentLine in extendedFilters)
				{
					// Each extended line is converted by WindowsEventsParser and keeps its own
					// link operator, except the last, which is set to AND.
					FilterLine newLine = WindowsEventsParser.GetExtendedFilterLine(currentLine);
					filter.Lines.Add(newLine);
					if (firstLine == null)
					{
						firstLine = newLine;
					}
					lastLine = newLine;
				}
				// Add some brackets to the first condition and last condition
				if (firstLine != lastLine)
				{
					firstLine.OpenBracketsCount += 1;
					lastLine.ClosedBracketsCount += 1;
				}
				if (lastLine != null)
				{
					lastLine.LineLinkOperator = LineLinkOperator.lineLinkAND;
				}
			}
		}

		/// <summary>
		/// Each value becomes a LIKE line linked by OR. With several values the first opens a
		/// bracket and the last closes it. The last is linked by AND so the group joins the next
		/// one. Values a, b, c give (a OR b OR c) AND. One value gets no brackets, and an empty
		/// list adds nothing.
		/// </summary>
		void AddGenericFilters(ref Filter filter, string fieldName, List<string> values, FieldType type, FieldOperator op)
		{
			FilterLine firstLine = null;
			FilterLine lastLine = null;

			foreach (string value in values)
			{
				FilterLine newLine = GetFilterLine(fieldName, value, type, op);
				newLine.LineLinkOperator = LineLinkOperator.lineLinkOR;
				filter.Lines.Add(newLine);
				if (firstLine == null)
				{
					firstLine = newLine;
				}
				lastLine = newLine;
			}
			// Add some brackets to the first condition and last condition
			if (firstLine != lastLine)
			{
				firstLine.OpenBracketsCount += 1;
				lastLine.ClosedBracketsCount += 1;
			}
			if (lastLine != null)
			{
				lastLine.LineLinkOperator = LineLinkOperator.lineLinkAND;
			}
		}
		void AddGenericFilters(ref Filter filter, string fieldName, List<string> values, FieldType type)
		{
			AddGenericFilters(ref filter, fieldName, values, type, FieldOperator.fielOperatorLike);			
		}

		public void AddExtended(List<WindowsFilterLine> extendedFilters)
		{
			this.extendedFilters = extendedFilters;
		}
		/// <summary>
		/// Lines built here are marked as not extended, unlike those from GetExtendedFilterLine.
		/// </summary>
		private FilterLine GetFilterLine(string fieldName, string value, FieldType type, FieldOperator op)
		{
			FilterLine newLine = new FilterLine();
			newLine.SqlFieldName = fieldName;
			newLine.FieldOperator = op;
			newLine.FieldType = type;
			newLine.Value = value;
            newLine.IsExtended = false;
			return newLine;
		}
		private FilterLine GetFilterLine(string fieldName, string value, FieldType type)
		{
			// Without an operator the match is equality, used for the integer facility and
			// severity lines.
			return GetFilterLine(fieldName, value, type, FieldOperator.fieldOperatorEqual);
		}

	}
}

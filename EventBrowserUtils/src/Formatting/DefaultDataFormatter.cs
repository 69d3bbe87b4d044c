/*
 * Supplies default formatting for DataTable rows, plus protected helpers that test one field value
 * against filter text under an operator. Cells are shown with ToString, and a row description
 * lists every column by name and value. Each Is*Match helper converts both sides to a common type,
 * compares them under the operator, inverts the result when not is set, and returns false on any
 * exception. The date helpers turn the Occured operator into concrete bounds through OccuredValue.
 */
using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.Text.RegularExpressions;

namespace EventBrowserUtils.Formatting
{
	public class DefaultDataFormatter : IDataFormatter, IDescriptionFormatter
	{
		public DefaultDataFormatter()
		{
			
		}

        #region IDataFormatter Members

        /// <summary>
        /// Throws when the column is missing from the row's table; a DBNull cell gives an empty
        /// string.
        /// </summary>
        public virtual string FormatData(DataRow row, string columnId)
        {
            object dataObj = row[columnId];
            return dataObj.ToString();
        }

        /// <summary>
        /// Extended columns and any lookup failure give an empty string; other columns are read by
        /// their SQL field name.
        /// </summary>
        public virtual string FormatData(DataRow row, ColumnHeaderItem column)
        {
            try
            {
                if (!column.IsExtended)
                    return FormatData(row, column.SqlFieldName);
            }
            catch { }
            return "";
	    }

        public virtual int GetImage(DataRow row)
        {
            return -1;
        }

        /// <summary>
        /// Gets text color according to type of event
        /// </summary>
        /// <param name="idx">Index of event type</param>
        /// <returns>Returns color</returns>
        public virtual Color GetTextColor(int idx)
        {
            // Setup text color
            return SystemColors.WindowText;
        }

        #endregion

        #region IDescriptionFormatter Members

        /// <summary>
        /// Format data between a dataTable row into a string.
        /// </summary>
        /// <param name="row"></param>
        /// <returns>string represeting the data </returns>
        public virtual string FormatDescription(DataRow row)
        {
            // concatenate  all table data into a comprehensive string 
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < row.Table.Columns.Count; i++)
            {
                // Example: columns Id and Name holding 5 and x give Id, two tabs, 5, newline, then
                // Name, two tabs, x, newline.
                sb.Append(string.Format("{0}:\t\t{1}\n", row.Table.Columns[i].ColumnName, row[i].ToString()));
            }
            return sb.ToString();
        }

        public virtual string FormatXmlDataDescription(DataRow row)
        {
            return "";
        }

        #endregion
        
		/// <summary>
		/// Turns a period name into a date in dt1, plus dt2 for Last Month, and rewrites op to the
		/// comparison the caller then applies. Last Month keeps op as Occured, and an unknown name
		/// leaves all three as passed in; names match exactly and case-sensitively.
		/// </summary>
		private void OccuredValue(string value,  ref DateTime dt1, ref DateTime dt2, ref selmcrmi.FiltersSettings.FieldOperator op)
		{
			// Yesterday, Today, Last 7 Days, Last 30 Days, This Month, Last Month
			switch(value)
			{
				case "Today":
					dt1 = DateTime.Today;
					op = selmcrmi.FiltersSettings.FieldOperator.Equal;
					break;
				case "Yesterday":
					dt1 = DateTime.Today.AddDays(-1);
					op = selmcrmi.FiltersSettings.FieldOperator.Equal;
					break;
				case "Last 7 Days":
					dt1 = DateTime.Today.AddDays(-8);
					op = selmcrmi.FiltersSettings.FieldOperator.GreaterThan;
					break;
				case "Last 30 Days":
					dt1 = DateTime.Today.AddDays(-31);
					op = selmcrmi.FiltersSettings.FieldOperator.GreaterThan;
					break;
				case "This Month":
                    dt1 = DateTime.Today;
                    // Subtracting the day number lands on the last day of the previous month: on
                    // the 15th, it steps back 15 days.
                    dt1 =dt1 -  new TimeSpan(dt1.Day,0,0,0);
					op = selmcrmi.FiltersSettings.FieldOperator.GreaterThan;
					break;
				case "Last Month":
                    dt1 = DateTime.Today;
                    dt1 = dt1 - new TimeSpan(dt1.Day, 0, 0, 0);
                    
                    dt2 = new DateTime();
                    dt2 = dt1;
                    // dt2 steps back by dt1's own day number to the last day of the month before
                    // last: if last month had 28 days, dt1 is its 28th and dt2 is 28 days earlier.
                    dt2 = dt2 - new TimeSpan(dt1.Day, 0,0,0);


                    // dt1 becomes the first of the current month, so the Occured test (after dt2
                    // and before dt1) keeps exactly last month's days.
                    dt1 = dt1 + new TimeSpan(1, 0, 0, 0);
					break;
			}
		}

		/// <summary>
		/// Compares calendar days only. value1 must be a DateTime or a string, and a string that
		/// does not parse compares as DateTime.MinValue. Unless op is Occured, the filter text must
		/// fit the current culture's short date pattern or the catch returns false.
		/// </summary>
		protected bool IsDateMatch (object value1, string value2, selmcrmi.FiltersSettings.FieldOperator op, bool not) 
		{       
			try 
			{
				DateTime date1 = DateTime.MinValue;                                          

				if(value1 is DateTime) 
				{
					date1 = (DateTime) value1;                
				}
				else if(value1 is string) 
				{                                             
					DateTime.TryParse(value1 as string, out date1);                
				}
				else 
				{
					return false;
				}

				// With Occured and a name OccuredValue does not know, both stay today and op stays
				// Occured; no day is both after and before today, so the result is false, or true
				// with not.
				DateTime date2 = DateTime.Today;
                DateTime date3 = DateTime.Today;
				if(op == selmcrmi.FiltersSettings.FieldOperator.Occured) 
				{
					OccuredValue(value2, ref date2, ref date3, ref op);
				}
				else 
				{
					date2 = DateTime.ParseExact(value2,"d",null);
				}

				// get rid of time
				date1 = new DateTime(date1.Year, date1.Month, date1.Day, DateTime.MinValue.Hour, DateTime.MinValue.Minute, DateTime.MinValue.Second);
                date2 = new DateTime(date2.Year, date2.Month, date2.Day, DateTime.MinValue.Hour, DateTime.MinValue.Minute, DateTime.MinValue.Second);
                date3 = new DateTime(date3.Year, date3.Month, date3.Day, DateTime.MinValue.Hour, DateTime.MinValue.Minute, DateTime.MinValue.Second);
				bool result = false;
				
				switch(op) 
				{
					case selmcrmi.FiltersSettings.FieldOperator.Equal:                        
						if(date1 == date2)
							result = true;                    
						break;
					case selmcrmi.FiltersSettings.FieldOperator.GreaterThan:                                          
                        if (date1 > date2)
							result = true;                    
						break;
					case selmcrmi.FiltersSettings.FieldOperator.LessThan:                        
						if(date1 < date2)
							result = true;                    
						break;
					case selmcrmi.FiltersSettings.FieldOperator.Occured:
						if (date1 > date3 && date1 < date2)
							result = true;
						break;
				}

				if(not) 
				{
					result = !result;
				}

				return result;
			}         
			catch 
			{       
				return false;
			}
        }
			
		/// <summary>
		/// Compares time of day only, to the whole second; the filter text goes through
		/// Convert.ToDateTime under the current culture. Occured has no case here, so it gives
		/// false, or true with not.
		/// </summary>
		protected bool IsTimeMatch (object value1, string value2, selmcrmi.FiltersSettings.FieldOperator op, bool not) 
		{       
			try 
			{
				DateTime date1 = DateTime.MinValue;                                          

				if(value1 is DateTime) 
				{
					date1 = (DateTime) value1;                
				}
				else if(value1 is string) 
				{                                             
					DateTime.TryParse(value1 as string, out date1);                
				}
				else 
				{
					return false;
				}

				DateTime date2 = Convert.ToDateTime(value2);

				// get rid of date
				date1 = new DateTime(DateTime.MinValue.Year, DateTime.MinValue.Month, DateTime.MinValue.Day, date1.Hour, date1.Minute, date1.Second);
				date2 = new DateTime(DateTime.MinValue.Year, DateTime.MinValue.Month, DateTime.MinValue.Day, date2.Hour, date2.Minute, date2.Second);


				bool result = false;
				
				switch(op) 
				{
					case selmcrmi.FiltersSettings.FieldOperator.Equal:                        
						if(date1 == date2)
							result = true;                    
						break;
					case selmcrmi.FiltersSettings.FieldOperator.GreaterThan:                                          
						if(date1 > date2)
							result = true;                    
						break;
					case selmcrmi.FiltersSettings.FieldOperator.LessThan:                        
						if(date1 < date2)
							result = true;                    
						break;
				}

				if(not) 
				{
					result = !result;
				}

				return result;
			}         
			catch 
			{       
				return false;
			}
		}

		/// <summary>
		/// Follows the same steps as IsDateMatch, but keeps the time of day on both sides and
		/// parses the filter text with Convert.ToDateTime. OccuredValue bounds are midnights, so
		/// period filters compare against the start of a day.
		/// </summary>
		protected bool IsDateTimeMatch (object value1, string value2, selmcrmi.FiltersSettings.FieldOperator op, bool not) 
		{       
			try 
			{
				DateTime date1 = DateTime.MinValue;                                          

				if(value1 is DateTime) 
				{
					date1 = (DateTime) value1;                
				}
				else if(value1 is string) 
				{                                             
					DateTime.TryParse(value1 as string, out date1);                
				}
				else 
				{
					return false;
				}                

                DateTime date2 = DateTime.Today;
                DateTime date3 = DateTime.Today;
				if(op == selmcrmi.FiltersSettings.FieldOperator.Occured) 
				{
					OccuredValue(value2, ref date2, ref date3, ref op);
				}
				else 
				{
					date2 = Convert.ToDateTime(value2);
				}

				bool result = false;
				
				switch(op) 
				{
					case selmcrmi.FiltersSettings.FieldOperator.Equal:                        
						if(date1 == date2)
							result = true;                    
						break;
					case selmcrmi.FiltersSettings.FieldOperator.GreaterThan:                                          
                        if (date1 > date2)
							result = true;                    
						break;
					case selmcrmi.FiltersSettings.FieldOperator.LessThan:                        
						if(date1 < date2)
							result = true;                    
						break;
					case selmcrmi.FiltersSettings.FieldOperator.Occured:                        
						if(date1 > date3 && date1 < date2)
							result = true;                    
						break;
				}

				if(not) 
				{
					result = !result;
				}

				return result;
			}         
			catch 
			{       
				return false;
			}
        }



		/// <summary>
		/// Only a boxed int or a string is accepted; long, decimal and other numeric types return
		/// false. A string that does not parse compares as 0, since TryParse sets its out value to
		/// 0, replacing int.MinValue.
		/// </summary>
		protected bool IsNumericMatch (object value1, string value2, selmcrmi.FiltersSettings.FieldOperator op, bool not) 
		{       
			try 
			{
				int number1 = int.MinValue;                                          

				if(value1 is int) 
				{
					number1 = (int) value1;                
				}
				else if(value1 is string) 
				{                                             
					int.TryParse(value1 as string, out number1);                
				}
				else 
				{
					return false;
				}

				// Non-integer filter text throws, and the catch returns false.
				int number2 = Convert.ToInt32(value2);

				bool result = false;
				
				switch(op) 
				{
					case selmcrmi.FiltersSettings.FieldOperator.Equal:                        
						if(number1 == number2)
							result = true;                    
						break;
					case selmcrmi.FiltersSettings.FieldOperator.GreaterThan:                                          
						if(number1 > number2)
							result = true;                    
						break;
					case selmcrmi.FiltersSettings.FieldOperator.LessThan:                        
						if(number1 < number2)
							result = true;                    
						break;
				}

				if(not) 
				{
					result = !result;
				}

				return result;
			}         
			catch 
			{       
				return false;
			}
		}

		protected bool IsStringMatch (object value1, string value2, selmcrmi.FiltersSettings.FieldOperator op, bool not) 
		{       
			try 
			{
				string str1 = value1 as string;                
				// The second Replace also rewrites the * inside each \w* added here, so % ends as
				// \w\w* (one or more word characters) while * ends as \w* (zero or more). Example:
				// Like with ab% builds ^ab\w\w*$, matching abc1 but not ab; ab* builds ^ab\w*$,
				// matching both.
				string str2 = value2.Replace("%", @"\w*");
				str2 = str2.Replace("*", @"\w*");
				
				bool result = false;
				
				switch(op) 
				{ 
					case selmcrmi.FiltersSettings.FieldOperator.Contains:
						// A non-string value1 is null here: Contains and Like then throw and
						// return false, while Equal just compares unequal.
						if(str1.IndexOf(str2, StringComparison.CurrentCultureIgnoreCase) != -1)
							result = true;
						break;
					case selmcrmi.FiltersSettings.FieldOperator.Equal:
						if(String.Compare(str1, str2, true) == 0)
							result = true;
						break;
					case selmcrmi.FiltersSettings.FieldOperator.Like:
						Regex regex = new Regex(string.Format(@"^{0}$", str2), RegexOptions.IgnoreCase);                         
						result = regex.Match(str1).Success;                        
						break;
				}

				if(not) 
				{
					result = !result;
				}

				return result;
			}         
			catch 
			{       
				return false;
			}
		}
	}
}

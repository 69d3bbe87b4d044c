/*
 * Defines the database kinds the engine recognises and static SQL-building helpers.
 * ConvertFilterLines passes a filter line collection through a FilterConverter (set the wildcard,
 * Init, Convert) and returns the generated condition text, or the literal FALSE if any step
 * throws. GetExtTagAccessor builds a SQL expression that cuts one tag's value out of a delimited
 * text column. IsSpecialField tests a column name against a fixed list without regard to case.
 */
using System;

namespace DbEngineBase
{
    /// <summary>
    /// Supported database types
    /// </summary>
    public enum DatabaseTypes
    {
        /// <summary>
        /// Microsoft Access Database
        /// </summary>
        MSAccess = 0,

        /// <summary>
        /// Microsoft SQL Server Database
        /// </summary>
        MSSqlServer = 1
    }

    /// <summary>
    /// Sql Helper - replacement for MSApplicationBlocks
    /// </summary>
    public sealed class SqlHelper
	{
		private static string [] SPECIAL_FIELDS = new string [] {"RAW_MESSAGE", "MESSAGE"};

		#region Special Fields
		/// <summary>
		/// Uppercasing with the invariant culture makes the comparison with the upper-case
		/// SPECIAL_FIELDS entries case-insensitive, so raw_message matches RAW_MESSAGE.
		/// </summary>
		private static bool IsSpecialField(string name)
		{
			name = name.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
			foreach (string field in SqlHelper.SPECIAL_FIELDS)
			{			
				if (name == field)
				{
					return true;
				}	
			}
			return false;
		}
		#endregion 


        private SqlHelper()
		{
		}


		private static string GetExtTagAccessor( string extTag, string extTagsFieldName )
		{
			string strAccessor;

			// The value sits between @tag@ and ~tag~. For tag X, the start is CHARINDEX('@X@',
			// col) + 3 and the length is CHARINDEX('~X~', col) minus that start. If both markers
			// are absent, the start is 0 + 3 and the length is -3; the REPLACE turns that -3 into
			// 0, so SUBSTRING returns an empty string.
			strAccessor = " SUBSTRING( " + extTagsFieldName + ", ( {0} ), ( {1} ) ) ";
			string strTerminate = string.Format( "@{0}@", extTag );
			string strUrgencyTerminate = string.Format( "~{0}~", extTag );
			string strBegin = string.Format( " CHARINDEX( '{0}', " + extTagsFieldName + " ) + {1} ", strTerminate, strTerminate.Length );
			string strEnd = string.Format( "CAST(REPLACE(CAST( ( CHARINDEX( '{0}', " + extTagsFieldName + " ) - ( {1} ) ) AS char), '-{2}', '0') AS int)", strUrgencyTerminate, strBegin, strTerminate.Length );

			strAccessor = string.Format( strAccessor, strBegin, strEnd );

			return strAccessor;
		}

        /// <summary>
        /// Converts filter 
        /// </summary>
        /// <param name="filterLines">List of lines in the filter</param>
        /// <returns>String with conditions</returns>
        public static string ConvertFilterLines(selmcrmi.FiltersSettings.FilterLineCollection filterLines, char sqlWildcard)
        {
            // convert to string
            try
            {
                FilterConverter fc=new FilterConverter();
                fc.SqlWildcard=sqlWildcard;
                fc.Init(filterLines);
                fc.Convert();
                return fc.SqlConditions;
            }
            catch(Exception e)
            {
                // Any exception from the converter is logged, and the literal text FALSE is
                // returned in place of the conditions.
                LANDETROLog.LogError("Unexpected exception : {0}",e.Message );
                // error , return false
                return "FALSE";
            }
        }
	}
}

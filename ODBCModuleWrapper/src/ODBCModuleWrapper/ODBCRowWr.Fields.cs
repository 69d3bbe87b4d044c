using System;
using ODBCModule;

namespace ODBCModuleWrapper
{
	/// <summary>
	/// Field access of one row. Dates and times pass through FixTimestamp / FixTime as in the native
	/// module; a time is kept as a datetime on 1900-01-01 (SQL Server's date for a bare time).
	/// </summary>
	public partial class ODBCRowWr
	{
		public unsafe ODBCRowWr(IODBCRow* pRow)
		{
			this.m_pRow = pRow;
		}

		private unsafe Row Row
		{
			get { return (Row)NativeHandles.Get(this.m_pRow); }
		}

		private unsafe void ReleaseRow()
		{
			NativeHandles.Free(this.m_pRow);
			this.m_pRow = null;
		}

		public int ColNameToIndex(string name)
		{
			return this.Row.ColNameToIndex(name);
		}

		private void Set(int index, object value)
		{
			// An unknown column name reaches here as -1, and the array access throws
			// IndexOutOfRangeException.
			this.Row.Values[index] = value;
		}

		public void SetIntField(int value, int index) { Set(index, value); }
		public void SetIntField(int value, string name) { Set(ColNameToIndex(name), value); }
		public void SetInt64Field(long value, int index) { Set(index, value); }
		public void SetInt64Field(long value, string name) { Set(ColNameToIndex(name), value); }
		public void SetDoubleField(double value, int index) { Set(index, value); }
		public void SetDoubleField(double value, string name) { Set(ColNameToIndex(name), value); }
		public void SetStringField(string value, int index) { Set(index, value); }
		public void SetStringField(string value, string name) { Set(ColNameToIndex(name), value); }
		public void SetDateField(DateTime value, int index) { Set(index, ToDate(value, false)); }
		public void SetDateField(DateTime value, string name) { SetDateField(value, ColNameToIndex(name)); }
		public void SetTimeStampField(DateTime value, int index) { Set(index, ToDate(value, true)); }
		public void SetTimeStampField(DateTime value, string name) { SetTimeStampField(value, ColNameToIndex(name)); }
		public void SetTimeField(DateTime value, int index) { Set(index, ToTime(value)); }
		public void SetTimeField(DateTime value, string name) { SetTimeField(value, ColNameToIndex(name)); }

		private unsafe DateTime ToDate(DateTime value, bool withTime)
		{
			STimeStamp ts = new STimeStamp();
			ts.year = (short)value.Year;
			ts.month = (ushort)value.Month;
			ts.day = (ushort)value.Day;
			if (withTime)
			{
				ts.hour = (ushort)value.Hour;
				ts.minute = (ushort)value.Minute;
				ts.second = (ushort)value.Second;
			}
			else
			{
				// A date is kept at noon, where its readers look for it (DbEngineBase's date filters, digester's digest).
				ts.hour = 12;
			}
			// The DateTime is built from ts after FixTimestamp, not from value; new DateTime
			// throws on out-of-range fields.
			this.FixTimestamp(&ts);
			// Milliseconds come from value, not ts, and only for a timestamp. 18:45:10.250 stays
			// as it is, while a date on that day becomes 12:00:00.000.
			return new DateTime(ts.year, ts.month, ts.day, ts.hour, ts.minute, ts.second).AddMilliseconds(withTime ? value.Millisecond : 0);
		}

		private unsafe object ToTime(DateTime value)
		{
			STime t = new STime();
			t.hour = (ushort)value.Hour;
			t.minute = (ushort)value.Minute;
			t.second = (ushort)value.Second;
			this.FixTime(&t);
			// Milliseconds are dropped: 18:45:10.250 is stored as 18:45:10 on the fixed day.
			return new DateTime(1900, 1, 1, t.hour, t.minute, t.second);
		}

		public int GetIntField(int index)
		{
			object value = this.Row.Values[index];
			// NULL reads as 0, the same as a stored 0. Convert rounds a double half to even, so
			// 2.5 gives 2.
			return value == null ? 0 : Convert.ToInt32(value);
		}

		public int GetIntField(string name)
		{
			return GetIntField(ColNameToIndex(name));
		}

		/// <summary>A NULL field reads as "".</summary>
		public string GetStringField(int index)
		{
			object value = this.Row.Values[index];
			return value == null ? "" : Convert.ToString(value);
		}

		public string GetStringField(string name)
		{
			return GetStringField(ColNameToIndex(name));
		}

		/// <summary>The field as the .NET type of the field type given; null for a NULL field.</summary>
		public object GetFieldObject(int index, FieldTypeWr type)
		{
			object value = this.Row.Values[index];
			if (value == null)
			{
				return null;
			}
			switch (type)
			{
				case FieldTypeWr.ftInteger:
					return Convert.ToInt32(value);
				case FieldTypeWr.ftInt64:
					return Convert.ToInt64(value);
				case FieldTypeWr.ftDouble:
				case FieldTypeWr.ftNumber:
					return Convert.ToDouble(value);
				case FieldTypeWr.ftString:
					return Convert.ToString(value);
				case FieldTypeWr.ftDate:
				case FieldTypeWr.ftTime:
				case FieldTypeWr.ftTimeStamp:
					// A value that is not a DateTime goes through Convert.ToDateTime, which parses
					// strings with the current culture.
					return value is DateTime ? value : Convert.ToDateTime(value);
				default:
					return value;
			}
		}

		public void SetFieldObject(int index, FieldTypeWr type, object obj)
		{
			switch (type)
			{
				// For the date types, a null obj becomes DateTime.MinValue through Convert, so
				// these never store NULL, unlike the types below.
				case FieldTypeWr.ftDate:
					SetDateField(Convert.ToDateTime(obj), index);
					break;
				case FieldTypeWr.ftTime:
					SetTimeField(Convert.ToDateTime(obj), index);
					break;
				case FieldTypeWr.ftTimeStamp:
					SetTimeStampField(Convert.ToDateTime(obj), index);
					break;
				default:
					Set(index, GetConverted(type, obj));
					break;
			}
		}

		private static object GetConverted(FieldTypeWr type, object obj)
		{
			// null stays null, so the field is left out of an INSERT.
			if (obj == null) return null;
			switch (type)
			{
				case FieldTypeWr.ftInteger: return Convert.ToInt32(obj);
				case FieldTypeWr.ftInt64: return Convert.ToInt64(obj);
				case FieldTypeWr.ftDouble:
				case FieldTypeWr.ftNumber: return Convert.ToDouble(obj);
				case FieldTypeWr.ftString: return Convert.ToString(obj);
				default: return obj;
			}
		}
	}
}

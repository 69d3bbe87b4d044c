/*
 * Adds to a row wrapper access to fields by column name, extraction of tagged text and in-place
 * clamping of time structs. Name overloads convert the name with ColNameToIndex and then call the
 * index overloads.
 */
using System;
using System.Runtime.InteropServices;

namespace ODBCModuleWrapper
{
	public partial class ODBCRowWr : IDisposable
	{
		private void Destroy()
		{
			this.ReleaseRow();
		}

		public unsafe IODBCRow* GetRowInterface()
		{
			return this.m_pRow;
		}

		public object GetFieldObject(string name, FieldTypeWr type)
		{
			return this.GetFieldObject(this.ColNameToIndex(name), type);
		}

		public void SetFieldObject(string name, FieldTypeWr type, object obj)
		{
			int colIndx = this.ColNameToIndex(name);
			this.SetFieldObject(colIndx, type, obj);
		}

		public string GetSpecialField(int colIndex, string colIdx)
		{
			string field = this.GetStringField(colIndex);
			string startTag = string.Format("@{0}@", colIdx);
			string endTag = string.Format("~{0}~", colIdx);
			// Returns the text between the "@colIdx@" and "~colIdx~" tags. For "x@2@abc~2~y" with
			// colIdx "2", start is 1+3=4, end is 7 and the result is "abc". With no end tag, end
			// is -1 and Substring throws ArgumentOutOfRangeException.
			int start = field.IndexOf(startTag) + startTag.Length;
			int end = field.IndexOf(endTag);
			return field.Substring(start, end - start);
		}

		public string GetSpecialField(string colName, string colIdx)
		{
			string field = this.GetStringField(colName);
			string startTag = string.Format("@{0}@", colIdx);
			string endTag = string.Format("~{0}~", colIdx);
			int start = field.IndexOf(startTag) + startTag.Length;
			int end = field.IndexOf(endTag);
			return field.Substring(start, end - start);
		}

		private unsafe void FixTimestamp(STimeStamp* timeStamp)
		{
			// The first field is read as signed, so any value below 1980, negatives included,
			// becomes 1980. The fields at bytes 2 and 4 are read as unsigned, so only 0 becomes 1.
			if (*(short*)timeStamp < 1980)
			{
				*(short*)timeStamp = 1980;
			}
			if (*(ushort*)((byte*)timeStamp + 4) < 1)
			{
				*(short*)((byte*)timeStamp + 4) = 1;
			}
			if (*(ushort*)((byte*)timeStamp + 2) < 1)
			{
				*(short*)((byte*)timeStamp + 2) = 1;
			}
		}

		public unsafe void FixTime(STime* time)
		{
			// Each comparison is unsigned, so a stored -1 reads as 65535 and is capped at 23 or
			// 59.
			if (*(ushort*)time > 23)
			{
				*(short*)time = 23;
			}
			if (*(ushort*)((byte*)time + 2) > 59)
			{
				*(short*)((byte*)time + 2) = 59;
			}
			if (*(ushort*)((byte*)time + 4) > 59)
			{
				*(short*)((byte*)time + 4) = 59;
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.Destroy();
				return;
			}
			this.ReleaseRow();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		~ODBCRowWr()
		{
			this.Dispose(false);
		}

		private unsafe IODBCRow* m_pRow;
	}
}

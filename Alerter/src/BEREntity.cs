/*
 * Encodes one SNMP value in BER tag-length-value form. GetBytes writes the type byte, then the
 * length field from FormatNumber, then the value bytes from FormatValue. The setters fill the
 * value from an object identifier, ASCII text or a 32-bit integer. Only the string setter also
 * sets the length, so after the others AdjustLength must run before GetBytes. BERSequence
 * overrides FormatValue and AdjustLength to nest entities.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Logger;

namespace Alerter
{
    class BEREntity
    {
        #region Fields

        protected int m_length;
        /// <summary>
        /// Type byte written first; it is the NULL type until a caller sets it.
        /// </summary>
        protected BERSNMPType m_type ;
        protected List<byte> m_value; 
        #endregion

        #region Constructors

        public BEREntity()
        {
            m_length = 0;
            m_type = BERSNMPType.BER_SNMP_TYPE_NULL;
            m_value = new List<byte>();
        } 
        #endregion

        #region Methods

        public virtual List<byte> GetBytes()
        {
            List<byte> retval = new List<byte>();
            retval.Add((byte)m_type);
            // Writes the stored length, not the value's current size.
            retval.AddRange(FormatNumber(m_length));
            retval.AddRange(FormatValue());
            LANDETROLog.LogInfo("Entity format complete: {0}, {1} ", m_type, m_length);
            return retval;
        }

        /// <summary>
        /// Encodes a BER length. Below 128, including 0, it is one byte. Otherwise it is 128 plus
        /// the count of following bytes, then the number big-endian. Example: 300 needs two bytes,
        /// giving 0x82 0x01 0x2C.
        /// </summary>
        protected List<byte> FormatNumber(int number)
        {
            List<byte> retval = new List<byte>();

            if (number < 128)
            {
                retval.Add((byte)number);
            }
            else
            {
                int numBytes = 0;
                for (int temp = number; temp > 0; temp = temp / 256)
                {
                    numBytes++;
                }
                LANDETROLog.LogInfo("Number len is {0} and number is {1}", numBytes, number);

                retval.Add((byte)(numBytes + 128));
                for (int i = numBytes - 1; i >= 0; i--)
                {
                    byte part = (byte)((number >> (8 * i)) & 0xFF);
                    LANDETROLog.LogInfo("Adding byte {0}", part);
                    retval.Add(part);
                }
            }

            return retval;
        }

        /// <summary>
        /// Encodes one OID arc in base 128, most significant group first, with the high bit set on
        /// every byte but the last. Example: 840 is 6 and 72, emitted as 0x86 0x48.
        /// </summary>
        protected List<byte> FormatOidPart(int number)
        {
            List<byte> retval = new List<byte>();

            if (number < 128)
            {
                retval.Add((byte)number);
            }
            else
            {
                int temp = number;
                retval.Add((byte)(temp % 128));
                while (temp >= 128)
                {
                    temp = temp / 128;
                    retval.Insert(0, (byte)(128 + (temp % 128)));
                }
            }

            return retval;
        }

        protected virtual List<byte> FormatValue()
        {
            return m_value;
        } 
        #endregion

        #region Public Functions

        /// <summary>
        /// Each arc is encoded on its own, in order; the length is not updated.
        /// </summary>
        public void SetOIDAsValue(List<int> oid)
        {
            try
            {
                m_value.Clear();
                foreach (int part in oid)
                {
                    m_value.AddRange(FormatOidPart(part));
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        public void SetOIDAsValue(string oid)
        {
            try
            {
                List<int> numOid = new List<int>();
                List<string> strOid = new List<string>();
                // An empty or non-numeric part throws before the list overload clears anything, so
                // the previous value remains and the error is only logged.
                strOid.AddRange(oid.Split('.'));

                foreach (string part in strOid)
                {
                    numOid.Add(int.Parse(part));
                }
                SetOIDAsValue(numOid);
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        public void SetStringAsValue(string str)
        {
            try
            {
                System.Text.ASCIIEncoding charEncoder = new System.Text.ASCIIEncoding();
                m_value.Clear();
                m_value.AddRange(charEncoder.GetBytes(str.ToCharArray()));
                m_length = m_value.Count;
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        /// <summary>
        /// BitConverter gives four bytes in machine order; reversing them gives big-endian on a
        /// little-endian machine, e.g. 5 becomes 00 00 00 05. The length is not updated.
        /// </summary>
        public void SetIntAsValue(int value)
        {
            m_value.Clear();
            byte[] temp = BitConverter.GetBytes(value);
            for (int i = temp.Length - 1; i >= 0; --i)
            {
                m_value.Add(temp[i]);
            }
        }

        public virtual void AdjustLength()
        {
            Length = Value.Count;
        }
        #endregion

        #region Properties

        public int Length
        {
            get { return m_length; }
            set { m_length = value; }
        }
        public BERSNMPType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }
        public List<byte> Value
        {
            get { return m_value; }
            set { m_value = value; }
        } 
        #endregion

    }
}

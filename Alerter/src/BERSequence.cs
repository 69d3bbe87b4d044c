/*
 * A BER sequence whose value is the concatenated encodings of its child entities, in list order,
 * including nested sequences.
 */
using System.Collections.Generic;
using System.Text;
using Logger;

namespace Alerter
{
    class BERSequence : BEREntity
    {
        protected List<BEREntity> m_entities;

        public BERSequence():base()
        {
            m_entities = new List<BEREntity>();
        }

        protected override List<byte> FormatValue()
        {
            List<byte> retval = new List<byte>();
            foreach (BEREntity entity in m_entities)
            {
                retval.AddRange(entity.GetBytes());
            }

            return retval;
        }

        public List<BEREntity> Entities
        {
            get { return m_entities; }
        }

        /// <summary>
        /// Adjusts each child first, then sums each child's full encoding, meaning type, length
        /// field and value, because a child's length field can itself take several bytes.
        /// </summary>
        public override void AdjustLength()
        {
            int totalDataSizeInBytes = 0;
            foreach (BEREntity entity in Entities)
            {
                entity.AdjustLength();
                totalDataSizeInBytes += entity.GetBytes().Count;
            }

            Length = totalDataSizeInBytes;
        }
    }
}

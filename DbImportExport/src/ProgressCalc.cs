/*
 * Tracks nested progress levels, each with a limit and a position, and folds them into one integer
 * percentage.
 */
using System;
using System.Collections.Generic;
using Logger;

namespace DbImportExport
{
    internal class ProgressCalc
    {
        List<int> m_limits;
        List<int> m_positions;

        public ProgressCalc()
        {
            m_limits = new List<int>();
            m_positions = new List<int>();
        }

        public void SetLimit(int limit, int level)
        {
            // A zero limit becomes 1 so the later division cannot fail; levels are expected to be
            // set in order from 0.
            if (limit == 0) limit = 1;
            if (m_limits.Count < level + 1)
            {
                m_limits.Add(limit);
                m_positions.Add(0);
            }
            else
            {
                m_limits[level] = limit;
                m_positions[level] = 0;
            }
        }

        public void Step(int level)
        {
            // The position is capped at the limit, and deeper levels restart at zero.
            m_positions[level]++;
            if (m_positions[level] > m_limits[level])
                m_positions[level] = m_limits[level];
            for (int i = level + 1; i < m_positions.Count; i++)
                m_positions[i] = 0;
        }

        public int CalculatePercent()
        {
            int position = 0;
            int factor = 100;

            for (int i = 0; i < m_limits.Count; i++)
            {
                // With limits [4,5] and positions [1,2], this gives 25 plus 25*2/5=10, so 35,
                // using integer division.
                position += factor * m_positions[i] / m_limits[i];
                factor = factor / m_limits[i];
            }

            LANDETROLog.LogInfo("Progress is: {0}", position);
            return position;
        }
    }
}

/*
 * Supplies comparers for ordering list views and string lists, each taking a sort-order code where
 * 0 means ascending and any other value reverses the comparison.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using DbConnector;
using System.Data.OleDb;
using plqsdiag;
using plqsdiag.XMLTreeUtils;
using System.Data.Common;
using plqsdiag.Operations;
using Logger;
using selmcrmi;
using CommonUtils;

namespace Computers
{
    /// <summary>
    /// Orders ListViewItems by the text of the sub-item at the chosen column; both arguments must
    /// be ListViewItems with at least columnIndex+1 sub-items.
    /// </summary>
    public class MyListViewSorter : System.Collections.IComparer
    {
        private int _columnIndex;
        private int _sortOrder;
        public MyListViewSorter( int columnIndex, int sortOrder )
        {
            _columnIndex = columnIndex;
            _sortOrder = sortOrder;
        }
        public int Compare( object x, object y)
        {
            ListViewItem lvItemX = ( x as ListViewItem);
            ListViewItem lvItemY = ( y as ListViewItem );
            // Order 0 compares X to Y; any other value swaps the operands, so "A" against "B"
            // gives a negative result in ascending order and a positive one otherwise.
            if ( _sortOrder == 0 )
                return lvItemX.SubItems[ _columnIndex ].Text.CompareTo( lvItemY.SubItems[ _columnIndex ].Text );
            else
                return lvItemY.SubItems[ _columnIndex ].Text.CompareTo(lvItemX.SubItems[ _columnIndex ].Text );
        }

         
    }

    public class MyStringListSorter : IComparer<string>
    {
        private int _sortOrder;

        public MyStringListSorter(int sortOrder)
        {
            _sortOrder = sortOrder;
        }


        public int Compare(string x, string y)
        {

            string item1 = x;

            string item2 = y;


            if (_sortOrder == 0)
                return item1.CompareTo(item2);
            else
                return item2.CompareTo(item1);
        }
    }
}

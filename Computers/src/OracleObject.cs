/*
 * Shows schema objects fetched from an Oracle configuration in a virtual list view and returns the
 * one the user picks. The caller constructs the form with a config and calls LoadOracleObjects,
 * which runs a background worker to fill objs; on completion the list size is set from objs and
 * the list is sorted by name ascending. The list view holds no items itself: RetrieveVirtualItem
 * builds each row from objs on demand, so sorting objs and refreshing is enough to reorder the
 * display. Column clicks toggle between ascending and descending sort and mark the header with an
 * image.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using CommonUtils;
using DbConnector;
using Logger;

namespace Computers
{
    public partial class OracleObject : System.Windows.Forms.Form
    {
        public List<string> SelectedObjects;
        public OracleConfig config;
        public bool Result;
        private List<ObjectFromServer> objs = new List<ObjectFromServer>();
        /// <summary>
        /// Holds -1 until a header has been clicked since load; otherwise 1 for ascending or 2 for
        /// descending, which is also the header image index set on the sorted column.
        /// </summary>
        private Int32 _sortOrder = -1;
        private bool bChecked;

        public OracleObject(OracleConfig _config)
        {
            InitializeComponent();
            
            SelectedObjects = new List<string>();
            config = _config;

            lstObject.Columns.Clear();
            lstObject.Columns.Add("Object Name");
            lstObject.Columns.Add("Object Type");
            lstObject.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
            
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            SelectedObjects.Clear();

            // MultiSelect is off, so at most one index is selected; it indexes objs directly
            // because the virtual list mirrors objs' order. The result is schema.objectName even
            // for rows that are displayed without a schema.
            if (lstObject.SelectedIndices.Count > 0)
                SelectedObjects.Add(objs[lstObject.SelectedIndices[0]].schema +"."+ objs[lstObject.SelectedIndices[0]].objectName);
          
            Result = true;
            Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Result = false;
            Close();
        }

        private void OracleObject_Load(object sender, EventArgs e)
        {
            objs.Clear();
            lstObject.VirtualListSize = 0;

            ListViewUtils.ClearHeaderImages(lstObject);
            lstObject.FullRowSelect = true;
            _sortOrder = -1;
        }

        private void lstObject_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicks are ignored while the worker is loading objs.
            if (bwLoadObjects.IsBusy) return;
            

            if (e.Column != -1)
            {

                // Clicking the column that already shows the ascending image switches to
                // descending, and any other click sorts ascending. For example, a first click on
                // Object Type gives 1, a second gives 2 and a third gives 1 again.
                if (lstObject.Columns[e.Column].ImageIndex == 1 && _sortOrder != -1)
                    _sortOrder = 2;
                else
                    _sortOrder = 1;

                foreach (ColumnHeader col in this.lstObject.Columns)
                    col.ImageIndex = 0;

                ListViewUtils.ClearHeaderImages(lstObject);
                lstObject.Columns[e.Column].ImageIndex = _sortOrder;

                MyObjectListSorter sorter = new MyObjectListSorter(e.Column, _sortOrder);
                if (objs != null)
                    objs.Sort(sorter);
                lstObject.Refresh();
            }
        }

        private void bwLoadObjects_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and replaces objs with the list returned by the config;
            // the completion handler treats a null result as an empty list.
            objs = config.GetObjectsFromServer();
        }

        private void bwLoadObjects_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lstObject.VirtualListSize = objs != null ? objs.Count : 0;
            lbState.Visible = false;
            lstObject.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
            MyObjectListSorter sorter = new MyObjectListSorter(0, 1);
            if (objs != null)
                objs.Sort(sorter);
            lstObject.Refresh();
            this.Cursor = Cursors.Arrow ;
        }

        public void LoadOracleObjects()
        {
            lbState.BringToFront();
            lbState.Visible = true;
            if (config == null)
            {
                lbState.Text = "no connection";
            }
            else
            {
                lbState.Text = "loading..";
                if (bwLoadObjects.IsBusy == false)
                {
                    this.Cursor = Cursors.WaitCursor ;
                    bwLoadObjects.RunWorkerAsync();
                }
                
            }
        }

        private void lstObject_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = new ListViewItem();

            // The index range is checked so that an out-of-range request yields a blank item
            // rather than an exception.
            if (e.ItemIndex >= 0 && e.ItemIndex < objs.Count)
            {
                ObjectFromServer dbObj = objs[e.ItemIndex];
                // Rows whose name contains ALL OBJECTS are shown without the schema prefix; image
                // 4 is used for every object row.
                if ( dbObj.objectName.Contains("ALL OBJECTS" ) )
                     e.Item.Text =   dbObj.objectName ;
                else
                    e.Item.Text = dbObj.schema + "." + dbObj.objectName ;
                e.Item.ImageIndex = 4;
                e.Item.SubItems.Add(dbObj.objectType);
            }

        }

        private void lstObject_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void lstObject_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawBackground();
            e.DrawDefault = true;
        }
    }
    public class MyObjectListSorter : IComparer<ObjectFromServer>
    {
        public int _columnIndex;
        public int _sortOrder;

        public MyObjectListSorter(int columnIndex, int sortOrder)
        {
            _columnIndex = columnIndex;
            _sortOrder = sortOrder;
        }


        /// <summary>
        /// Column 0 compares schema.objectName and column 1 compares the object type; sort order 1
        /// is ascending and any other value is descending, while other columns compare as equal.
        /// </summary>
        public int Compare(ObjectFromServer lvi1, ObjectFromServer lvi2)
        {

            string item1 = "";
            string item2 = "";
            switch (_columnIndex)
            {
                case 0:

                    item1 = lvi1.schema+"."+ lvi1.objectName;

                    item2 = lvi2.schema+"."+ lvi2.objectName;


                    if (_sortOrder == 1)
                        return item1.CompareTo(item2);
                    else
                        return item2.CompareTo(item1);

                case 1:

                    item1 = lvi1.objectType;

                    item2 = lvi2.objectType;


                    if (_sortOrder == 1)
                        return item1.CompareTo(item2);
                    else
                        return item2.CompareTo(item1);
                default:
                    return 0;

            }
        }
    }
}

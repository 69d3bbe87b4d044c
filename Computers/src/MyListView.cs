/*
 * ListView with double buffering turned on, which reduces flicker when it redraws.
 */
using System.Windows.Forms;

namespace Computers
{
    public class MyListView : ListView
    {
        public MyListView()
            :base()
        {
            this.DoubleBuffered = true;
        }
    }
}

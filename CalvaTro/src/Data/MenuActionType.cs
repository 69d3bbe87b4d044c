/*
 * Lists the kinds of action a menu entry can carry.
 */
using System.Windows.Forms;
using CalvaTro;

namespace CalvaTro.Data
{
    enum MenuActionType
    {
        None,
        Select,
        Call,
        Execute,
        Exit
    }
}

/*
 * Defines an empty Windows Forms form class that adds nothing to Form.
 */
using System.Windows.Forms;

namespace Moses
{
    public class FrmBase : Form
    {
    }
}

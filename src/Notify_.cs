/*
 * Gives the program one shared object for showing modal message boxes, so error and information
 * dialogs go through ShowText.
 */
using System;
using System.Windows.Forms;

namespace Moses
{
    public class Notify_
    {
        private static volatile Notify_ m_Instance = null;
        private static readonly object m_Lock = new Object();

        private Notify_()
        {
        }

        public static Notify_ GetInstance()
        {
            if (m_Instance == null)
            {
                lock (m_Lock)
                {
                    if (m_Instance == null)
                        m_Instance = new Notify_();
                }
            }
            return m_Instance;
        }

        public void ShowText(String title, String text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // MessageBox.Show takes the text before the caption, which is why the arguments are
            // passed in the reverse order of ShowText's parameters.
            MessageBox.Show(text, title, buttons, icon);
        }
    }
}

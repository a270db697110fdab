/*
 * Starts the program without a main form. It opens the database connection, runs a database update
 * when Settings.xml asks for one, starts each item's timer, and then runs the message loop.
 */
using System;
using System.Windows.Forms;

namespace Moses
{
    static class Program
    {
        //
        //----
        //.....** Main **
        //----
        [STAThread]
        static void Main()
        {
            GlobalSettings_ gs = GlobalSettings_.GetInstance();
            DBQuery dbq = DBQuery.GetInstance();
            // If the connection cannot be opened, the program ends before any timer is started.
            if (!dbq.OpenConnection()) { return; }

            //--Datenbank-Update, wenn Settings.xml es verlangt
            XmlHandler_ xmlH = XmlHandler_.GetInstance();
            xmlH.SetDBUpdateFlagFromXML();
            if (gs.DoDBUpdate == 1)
            {
                gs.OldMosesVersionNbr = xmlH.GetCurrentVersionNbrFromXML();
                gs.MosesVersionNbr = xmlH.GetNewVersionNbrFromXML();
                new FrmDBUpdateProgress();
                // The flag is reset only when the update succeeds, so a failed update leaves it
                // set.
                if (dbq.UpdateDBToNewVersion()) { xmlH.ResetDBUpdateFlag(); }
            }

            //--Timer aller Items starten
            foreach (Item_ item in ItemList_.GetInstance().ItemObjectList)
            {
                item.TimerStart();
            }
            Application.Run();
        }
    }
}

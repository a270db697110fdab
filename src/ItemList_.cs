using System;
using System.Collections;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.SQLite;

namespace Moses
{
    public class ItemList_
    {
        private static volatile ItemList_ m_Instance = null;
        private static readonly object m_Lock = new Object();

        private ArrayList itemObjectList = new ArrayList();


        private ItemList_()
        {
            AddItems();
        }

        public static ItemList_ GetInstance()
        {
            if (m_Instance == null)
            {
                lock (m_Lock)
                {
                    if (m_Instance == null)
                        m_Instance = new ItemList_();
                }
            }
            return m_Instance;
        }

        public void AddItems()
        {
            // ACHTUNG: Diese Methode wird automatisch beim Laden der GUI im Designmodus aufgerufen.
            // Hier sollte daher unbedingt ein Check des Designmodus stattfinden, da der Datenbanktreiber
            // sonst nicht geladen werden kann und das GUI nicht aufgebaut wird.
            GlobalSettings_ gs = GlobalSettings_.GetInstance();
            if (gs.IsDesignMode == false)
            {
                // Clearing first makes repeated calls reload the list instead of appending
                // duplicates.
                itemObjectList.Clear();
                DBQuery dbQ = DBQuery.GetInstance();

                SQLiteDataReader idReader = dbQ.GetAllItems();
                // The first Read tests for any row; the do-while then takes the rest without
                // skipping the first one.
                if (idReader != null && idReader.Read())
                {
                    do
                    {
                        itemObjectList.Add(new Item_(idReader));
                    } while (idReader.Read());
                }
                if (idReader != null)
                    idReader.Close();
            }
        }

        public ArrayList ItemObjectList
        {
            // Returns the live list, not a copy; a later AddItems clears and refills it for every
            // holder.
            get { return itemObjectList; }
        }

    }
}

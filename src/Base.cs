/*
 * Shared base for the app's classes: change notification for data binding, an IDataErrorInfo that
 * reports no errors by default, a reversible XOR scrambling of password strings, and string and
 * DataTable helpers. Each instance holds the DBQuery and Notify_ singletons for subclasses to use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;

public delegate void DataCheckedHandler();
public delegate void LogRefreshHandler();

namespace Moses
{
    public abstract class Base : INotifyPropertyChanged, IDataErrorInfo
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected DBQuery dbq = DBQuery.GetInstance();
        protected Notify_ noti = Notify_.GetInstance();

        /// <summary>
        /// XOR key for SaltBytes: byte i is XORed with salt[i % 5], so byte 7 uses salt[2].
        /// </summary>
        private const string salt = "Moses";

        //
        //----
        //.....** NotifyPropertyChanged **
        //----
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        //
        //----
        //.....** SaltPWDDo / SaltPWDGet **
        //----
        public string SaltPWDDo(string pwd)
        {
            if (string.IsNullOrEmpty(pwd)) return "";
            return Convert.ToBase64String(SaltBytes(Encoding.UTF8.GetBytes(pwd)));
        }

        /// <summary>
        /// Reverses SaltPWDDo: it Base64-decodes, XORs with the same key (x ^ k ^ k = x), then
        /// reads the bytes as UTF-8.
        /// </summary>
        public string SaltPWDGet(string pwd)
        {
            if (string.IsNullOrEmpty(pwd)) return "";
            return Encoding.UTF8.GetString(SaltBytes(Convert.FromBase64String(pwd)));
        }

        private static byte[] SaltBytes(byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i++) bytes[i] ^= (byte)salt[i % salt.Length];
            return bytes;
        }

        //
        //----
        //.....** GetBetweenStr **
        //----
        public static string GetBetweenStr(string str, string startStr, string endStr)
        {
            // Takes the text between the first startStr and the next endStr after it, and returns
            // empty if either marker is missing. For example, "a[b]c" with "[" and "]" gives start
            // 1, moved to 2, then end 3, so the result is "b".
            int start = str.IndexOf(startStr);
            if (start < 0) return "";
            start += startStr.Length;
            int end = str.IndexOf(endStr, start);
            if (end < 0) return "";
            return str.Substring(start, end - start);
        }

        //
        //----
        //.....** RemoveDuplicateRowsFromDt **
        //----
        public DataTable RemoveDuplicateRowsFromDt(DataTable dt, string colName)
        {
            HashSet<object> seen = new HashSet<object>();
            // Select() returns an array snapshot, so rows can be removed from dt.Rows inside the
            // loop, and the first row for each value stays.
            foreach (DataRow row in dt.Select())
            {
                if (!seen.Add(row[colName])) dt.Rows.Remove(row);
            }
            return dt;
        }

        //
        //----
        //.....** IDataErrorInfo **
        //----
        public virtual string Error
        {
            get { return ""; }
        }

        public virtual string this[string columnName]
        {
            get { return ""; }
        }
    }
}

public delegate void DataCheckedHandler();
public delegate void LogRefreshHandler();

namespace Moses
{
    public abstract class Base : System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected DBQuery dbq = DBQuery.GetInstance();
        protected Notify_ noti = Notify_.GetInstance();

        private const string salt = "Moses";

        //
        //----
        //.....** NotifyPropertyChanged **
        //----
        protected void NotifyPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        //
        //----
        //.....** SaltPWDDo / SaltPWDGet **
        //----
        public string SaltPWDDo(string pwd)
        {
            if (string.IsNullOrEmpty(pwd)) return "";
            return System.Convert.ToBase64String(SaltBytes(System.Text.Encoding.UTF8.GetBytes(pwd)));
        }

        public string SaltPWDGet(string pwd)
        {
            if (string.IsNullOrEmpty(pwd)) return "";
            return System.Text.Encoding.UTF8.GetString(SaltBytes(System.Convert.FromBase64String(pwd)));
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
        public System.Data.DataTable RemoveDuplicateRowsFromDt(System.Data.DataTable dt, string colName)
        {
            System.Collections.Generic.HashSet<object> seen = new System.Collections.Generic.HashSet<object>();
            foreach (System.Data.DataRow row in dt.Select())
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

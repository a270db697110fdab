/*
 * Reads datastore sizes from a vCenter over the vSphere REST API. GetDataStoreInfo opens a session
 * with basic authentication, lists the datastores under that session id, and returns each name
 * with its capacity and free space in whole gigabytes. On any error it returns an empty table and
 * reports the error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace Moses
{
    internal class VMWareProvider_ : Base
    {
        private static volatile VMWareProvider_ m_Instance = null;
        private static readonly object m_Lock = new Object();
        /// <summary>
        /// Bytes per gigabyte in binary units. Integer division by this value truncates, so 1.9 GiB
        /// is shown as 1.
        /// </summary>
        private const long GB = 1024L * 1024L * 1024L;

        private VMWareProvider_()
        {
        }

        public static VMWareProvider_ GetInstance()
        {
            if (m_Instance == null)
            {
                lock (m_Lock)
                {
                    if (m_Instance == null)
                        m_Instance = new VMWareProvider_();
                }
            }
            return m_Instance;
        }

        //
        //----
        //.....** GetDataStoreInfo **
        //----
        // Datastores of the vCenter at item.ItemHost (vSphere REST API): name, capacity and free space in GB
        public DataTable GetDataStoreInfo(Item_ item)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Capacity", typeof(long));
            dt.Columns.Add("FreeSpace", typeof(long));
            string baseUri = item.ItemHost.StartsWith("http") ? item.ItemHost : "https://" + item.ItemHost;

            try
            {
                JavaScriptSerializer json = new JavaScriptSerializer();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(baseUri + "/rest/com/vmware/cis/session");
                request.Method = "POST";
                request.ContentLength = 0;
                // The session request sends the user and password as basic authentication with an
                // empty body. The value field of the reply carries the session id.
                request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(item.VMWareUser + ":" + item.VMWarePWD));
                string sessionId = Convert.ToString(json.Deserialize<Dictionary<string, object>>(ReadResponse(request))["value"]);

                // This second request is a GET, because a new HttpWebRequest defaults to that
                // method.
                request = (HttpWebRequest)WebRequest.Create(baseUri + "/rest/vcenter/datastore");
                request.Headers["vmware-api-session-id"] = sessionId;
                Dictionary<string, object> result = json.Deserialize<Dictionary<string, object>>(ReadResponse(request));
                foreach (Dictionary<string, object> ds in (IEnumerable)result["value"])
                {
                    // For example, a capacity of 536870912000 bytes gives 500, and a free space of
                    // 107374182400 bytes gives 100.
                    dt.Rows.Add(ds["name"], Convert.ToInt64(ds["capacity"]) / GB, Convert.ToInt64(ds["free_space"]) / GB);
                }
            }
            catch (Exception err)
            {
                // Rows added before the failure are removed, so the caller gets either the full
                // list or an empty table.
                dt.Rows.Clear();
                noti.ShowText("VMWare Error", "Datastores of " + baseUri + " could not be read\n\n" + err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("VMWare Error: " + err.Message, this, MethodBase.GetCurrentMethod().Name.ToString() + ", Host=" + item.ItemHost);
            }
            return dt;
        }

        private string ReadResponse(HttpWebRequest request)
        {
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}

/*
 * Singleton that lets the calling thread act as another Windows account. Impersonate logs on
 * through advapi32, duplicates the token and starts impersonating, and UnImpersonate returns to
 * the previous identity. The active context lives in a static field, so the two calls must be
 * paired, and a second Impersonate replaces the context stored by the first.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Moses
{
    public class Impersonation
    {
        /// <summary>
        /// Win32 logon types; Impersonate uses the interactive one.
        /// </summary>
        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_LOGON_NETWORK_CLEARTEXT = 4;

        private const int LOGON32_PROVIDER_DEFAULT = 0;

        private static WindowsImpersonationContext impersonationContext;

        private static volatile Impersonation m_Instance = null;
        private static readonly object m_Lock = new Object();

        public static Impersonation GetInstance()
        {
            if (m_Instance == null)
            {
                lock (m_Lock)
                {
                    if (m_Instance == null)
                        m_Instance = new Impersonation();
                }
            }
            return m_Instance;
        }

        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        public static extern int LogonUser(string lpszUserName,
            string lpszDomain,
            string lpszPassword,
            int dwLogonType,
            int dwLogonProvider,
            ref IntPtr phToken);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int DuplicateToken(IntPtr hToken,
            int impersonationLevel,
            ref IntPtr hNewToken);

        public bool Impersonate(String logon, String password, String domain)
        {
            WindowsIdentity tempWindowsIdentity;
            IntPtr token = IntPtr.Zero;
            IntPtr tokenDuplicate = IntPtr.Zero;

            // Both native calls return nonzero on success; if either fails, the method returns
            // false without impersonating.
            if (LogonUser(logon, domain, password,
                LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, ref token) != 0)
            {
                // Level 2 is SecurityImpersonation, the level of the token that WindowsIdentity is
                // then built from.
                if (DuplicateToken(token, 2, ref tokenDuplicate) != 0)
                {
                    tempWindowsIdentity = new WindowsIdentity(tokenDuplicate);
                    impersonationContext = tempWindowsIdentity.Impersonate();
                    if (impersonationContext != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Requires a prior successful Impersonate, because it undoes the context stored there.
        /// </summary>
        public void UnImpersonate() 
        {
            impersonationContext.Undo();
        }
        
    }
}

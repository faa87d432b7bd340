/*
 * Thread-shared registry of SnmpDeviceInfo objects, looked up by m_nUID. Every operation takes the
 * monitor on the private list, and Lock and UnLock expose the same monitor so a caller can hold it
 * across several calls. Monitor is re-entrant, so the methods still work while the caller holds
 * it. Errors inside the methods are swallowed.
 */
using System;
using System.Collections.Generic;

namespace CommonLib.Control
{
    public class SnmpDeviceInfoCenter
    {
        private List<SnmpDeviceInfo> m_lstSnmpDeviceInfo;

        public SnmpDeviceInfoCenter()
        {
            m_lstSnmpDeviceInfo = new List<SnmpDeviceInfo>();
        }

        /// <summary>
        /// Each Lock must be matched by UnLock on the same thread. Monitor.Exit from a thread that
        /// does not hold the lock throws SynchronizationLockException.
        /// </summary>
        public void Lock()
        {
            System.Threading.Monitor.Enter(m_lstSnmpDeviceInfo);
        }
        public void UnLock()
        {
            System.Threading.Monitor.Exit(m_lstSnmpDeviceInfo);
        }
        /// <summary>
        /// Appends without checking for an existing UID, so duplicates can be stored. It returns
        /// true even if the add failed.
        /// </summary>
        public bool AddDeviceInfo(SnmpDeviceInfo deviceInfoTmp)
        {
            try
            {
                Lock();
                 m_lstSnmpDeviceInfo.Add(deviceInfoTmp);
            }
            catch (Exception)
            {

            }
            finally
            {
                System.Threading.Monitor.Exit(m_lstSnmpDeviceInfo);
            }

            return true;
        }

        public bool DeleteDeviceInfo(uint nDeviceUID)
        {
            try
            {
                Lock();
                SnmpDeviceInfo dInfo = null;
                // The loop does not stop at a match, so with duplicate UIDs the last one found is
                // removed and earlier ones stay. Example: with A(5) and B(5), B is removed.
                foreach (var tmp in m_lstSnmpDeviceInfo)
                {
                    if (tmp.m_nUID == nDeviceUID)
                    {
                        dInfo = tmp;
                    }
                }

                if (dInfo != null)
                {
                    m_lstSnmpDeviceInfo.Remove(dInfo);
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                System.Threading.Monitor.Exit(m_lstSnmpDeviceInfo);
            }

            return true;
        }

        /// <summary>
        /// Returns the first match, or null if none. The finally block releases the monitor before
        /// the caller gets the object, so any later use of it is not under the lock.
        /// </summary>
        public SnmpDeviceInfo GetDeviceInfo(uint nDeviceUID)
        {
            try
            {
                Lock();
                foreach (var tmp in m_lstSnmpDeviceInfo)
                {
                    if (tmp.m_nUID == nDeviceUID)
                    {
                       return tmp;
                    }
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                System.Threading.Monitor.Exit(m_lstSnmpDeviceInfo);
            }

            return null;
        }
    }
}

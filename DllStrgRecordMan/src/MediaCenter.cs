/*
 * Keeps media requests in a dictionary keyed by m_nVideoUID, and every read and write happens
 * under a lock on that dictionary. Adding an id that is already present becomes an update, and an
 * update removes the old entry and adds the new one, so each id holds one request. Exceptions
 * inside these operations are written to the trace output and swallowed, so callers never see
 * them.
 */
using CommonLib;
using CommonLib.Control;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace DllStrgRecordMan
{
    /// <summary>
    /// Registry of media requests keyed by video id. All access is under a lock on the
    /// dictionary; id 0 is never stored.
    /// </summary>
    public class MediaCenter : BaseObj
    {
        private Dictionary<UInt32, MediaReq> m_lstUnit = new Dictionary<uint, MediaReq>();

        public MediaCenter() : base() { }

        /// <summary>
        /// Returns a new list of the values held at the moment of the call; later changes to the
        /// registry do not alter it, though the MediaReq objects themselves are shared.
        /// </summary>
        public List<MediaReq> ToList()
        {
            lock (m_lstUnit)
            {
                return m_lstUnit.Values.ToList();
            }
        }

        /// <summary>
        /// Returns null both when the id is absent and when the lookup throws.
        /// </summary>
        public MediaReq GetUnit(UInt32 nUID)
        {
            try 
	        {
                lock (m_lstUnit)
                {
                    if (m_lstUnit.ContainsKey(nUID))
                    {
                        return m_lstUnit[nUID];
                    }
                }
	        }
	        catch (Exception ex)
	        {
                Trace.WriteLine("[EXCEPTION] SystemMan.GetUnitWithUID() " + ex.Message);
                return null;
	        }

            return null;
        }

        public virtual void UpdateUnit(MediaReq unit)
        {
            // Requests with video id 0 are ignored.
            if (unit.m_nVideoUID == 0)
                return;

            try 
	        {
                lock (m_lstUnit)
                {
                    // GetUnit, DeleteUnit and AddUnit take the same lock again; the lock is
                    // re-entrant on the owning thread, so these nested calls do not block.
                    MediaReq oldUnit = GetUnit(unit.m_nVideoUID);

                    if (oldUnit == null)
                    {
                        AddUnit(ref unit);
                        return;
                    }

                    // Replacement is delete then add, so for an existing id the entry stored
                    // afterwards is the unit passed in.
                    DeleteUnit(unit.m_nVideoUID);
                    AddUnit(ref unit);
                    return;
                }
	        }
	        catch (Exception ex)
	        {
                Trace.WriteLine("[EXCEPTION] SystemMan.UpdateObject() " + ex.Message);
	        }
        }

        public void AddUnit(ref MediaReq unit)
        {
            try 
	        {
                if (unit.m_nVideoUID != 0)
                {
                    lock (m_lstUnit)
                    {
                        // An existing id goes through UpdateUnit, which deletes the old entry and
                        // calls back here; on that second call the id is absent and the plain Add
                        // below runs.
                        if (GetUnit(unit.m_nVideoUID) != null)
                        {
                            UpdateUnit(unit);
                            return;
                        }

                        m_lstUnit.Add(unit.m_nVideoUID, unit);
                    }
                }
	        }
	        catch (Exception ex)
	        {
                Trace.WriteLine("[EXCEPTION] SystemMan.AddObject() " + ex.Message);
	        }
        }

        public virtual void DeleteUnitAll()
        {
            try
            {
                lock (m_lstUnit)
                {
                    m_lstUnit.Clear();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] SystemMan.DeleteObject() " + ex.Message);
            }
        }

        public virtual void DeleteUnit(UInt32 nUID)
        {
            try
            {
                lock (m_lstUnit)
                {
                    MediaReq unit = GetUnit(nUID);

                    if (unit == null)
                    {
                        return;
                    }

                    m_lstUnit.Remove(nUID);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("[EXCEPTION] SystemMan.DeleteObject() " + ex.Message);
            }
        }
    }
}

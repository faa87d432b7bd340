/*
 * Keeps one session's list of units (devices, cameras, videos, alarm inputs and alarm outputs) and
 * looks them up by a 10-byte OID or by UID. AddObject goes through UpdateObject, so a unit whose
 * OID is already stored replaces that entry in place, and any other unit is appended. The five
 * known unit types are stored as the results of their Copy methods, and any other type is stored
 * by reference. Every list operation locks m_lstUnit with Monitor, which is reentrant, so
 * AddObject can call UpdateObject while it already holds the lock. IsIpcam walks a native object
 * array and answers from the stored device unit. Disposing nulls the list, after which any
 * Monitor.Enter on m_lstUnit throws.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.InteropServices;

using CommonUtil;
using CommonLib;
using CommonLib.Units;
namespace DllMediaMan
{
	class DeviceSession:IDisposable
	{
		public DeviceSession()
		{
			m_nUID = 0;
			m_aOID = new byte[10];
			m_lstUnit = new List<CommonLib.Units.Unit>();
		}
        private void Finalize()
        {
			m_aOID = null;
            m_lstUnit = null;
        }

		public uint m_nUID;
		public byte[] m_aOID;
		public List<CommonLib.Units.Unit> m_lstUnit;

        public void AddObject(Unit unit)
        {
			Monitor.Enter(m_lstUnit);
			// UpdateObject returns 0 only when it found a stored unit with the same OID and
			// replaced it, and then nothing is appended. It returns -1 for units whose exact type
			// is none of the five below, so such a unit is always appended, even if an equal one
			// is already stored.
			if (UpdateObject(unit)==0)
			{
				Monitor.Exit(m_lstUnit);
				return;
			}

			CommonLib.Units.Unit newUnit;

			// These checks compare exact types with GetType, so a subclass of Device or Camera
			// falls to the else branch and is stored by reference.
			if (unit.GetType() == typeof(CommonLib.Units.Device))
			{
				newUnit = ((Device)unit).Copy();
			}
			else if (unit.GetType() == typeof(CommonLib.Units.Camera))
			{
				newUnit = ((Camera)unit).Copy();
			}
			else if (unit.GetType() == typeof(CommonLib.Units.Video))
			{
				newUnit = ((Video)unit).Copy();
			}
			else if (unit.GetType() == typeof(CommonLib.Units.AlarmIn))
			{
				newUnit = ((AlarmIn)unit).Copy();
			}
			else if (unit.GetType() == typeof(CommonLib.Units.AlarmOut))
			{
				newUnit = ((AlarmOut)unit).Copy();
			}
			else
			{
				newUnit = unit;				
			}

			m_lstUnit.Add(newUnit);

			Monitor.Exit(m_lstUnit);
        }

		/// <summary>
		/// Returns the first unit, in list order, whose OID compares equal under
		/// DeviceCenter.CompareOID. A unit of any other exact type is compared using a null OID.
		/// </summary>
		public CommonLib.Units.Unit GetObject(byte[] btOID)
		{
			Monitor.Enter(m_lstUnit);

			byte[] oid;

			foreach(var item in m_lstUnit)
			{

				if (item.GetType() == typeof(CommonLib.Units.Device))
				{
					oid = ((CommonLib.Units.Device)item).m_byteOID;
				}
				else if (item.GetType() == typeof(CommonLib.Units.Camera))
				{
					oid = ((Camera)item).m_byteOID;
				}
				else if (item.GetType() == typeof(CommonLib.Units.Video))
				{
					oid = ((Video)item).m_byteOID;
				}
				else if (item.GetType() == typeof(CommonLib.Units.AlarmIn))
				{
					oid = ((AlarmIn)item).m_byteOID;
				}
				else if (item.GetType() == typeof(CommonLib.Units.AlarmOut))
				{
					oid = ((AlarmOut)item).m_byteOID;
				}
				else
				{
					oid = null;
				}

				if (DeviceCenter.CompareOID(btOID, oid) == 0)
				{
					Monitor.Exit(m_lstUnit);
					return item;
				}					
			}				

			Monitor.Exit(m_lstUnit);

			return null;
		}
		/// <summary>
		/// Matches on the base Unit's m_nUID, so unlike the OID lookup it covers every unit type.
		/// The first match in list order wins.
		/// </summary>
		public CommonLib.Units.Unit GetObject(uint nUID)
		{
			Monitor.Enter(m_lstUnit);

			foreach (var item in m_lstUnit)
			{
				if (item.m_nUID == nUID)
				{
					Monitor.Exit(m_lstUnit);
					return item;
				}
			}

			Monitor.Exit(m_lstUnit);

			return null;
		}

        public int DeleteObject(Unit unit)
        {
			Monitor.Enter(m_lstUnit);

			byte[] pSrcOID;

			Unit unitDel;
			byte[] pOID;

			if (unit.GetType() == typeof(CommonLib.Units.Device))
			{
				pSrcOID = ((Device)unit).m_byteOID;
			}
			else if (unit.GetType() == typeof(CommonLib.Units.Camera))
			{
				pSrcOID = ((Camera)unit).m_byteOID;
			}
			else if (unit.GetType() == typeof(CommonLib.Units.Video))
			{
				pSrcOID = ((Video)unit).m_byteOID;
			}
			else if (unit.GetType() == typeof(CommonLib.Units.AlarmIn))
			{
				pSrcOID = ((AlarmIn)unit).m_byteOID;
			}
			else if (unit.GetType() == typeof(CommonLib.Units.AlarmOut))
			{
				pSrcOID = ((AlarmOut)unit).m_byteOID;
			}
			else
			{
				pSrcOID = null;
			}

			foreach (var item in m_lstUnit)
			{
				unitDel = item;

				if (item.GetType() == typeof(CommonLib.Units.Device))
				{
					pOID = ((CommonLib.Units.Device)item).m_byteOID;
				}
				else if (item.GetType() == typeof(CommonLib.Units.Camera))
				{
					pOID = ((Camera)item).m_byteOID;
				}
				else if (item.GetType() == typeof(CommonLib.Units.Video))
				{
					pOID = ((Video)item).m_byteOID;
				}
				else if (item.GetType() == typeof(CommonLib.Units.AlarmIn))
				{
					pOID = ((AlarmIn)item).m_byteOID;
				}
				else if (item.GetType() == typeof(CommonLib.Units.AlarmOut))
				{
					pOID = ((AlarmOut)item).m_byteOID;
				}
				else
				{
					pOID = null;
				}

				// A unit of an unrecognised type has no OID on either side, so this method never
				// deletes it and returns -1.
				if (pSrcOID != null && pOID != null)
				{
					if (DeviceCenter.CompareOID(pSrcOID, pOID) == 0)
					{
						// Removing inside the foreach works only because the method returns at
						// once. Moving the enumerator on after Remove would throw.
						m_lstUnit.Remove(unitDel);
						Monitor.Exit(m_lstUnit);
						return 0;
					}
				}
			}

			Monitor.Exit(m_lstUnit);

			return -1;
        }
		public int UpdateObject(Unit unit)
		{
			Monitor.Enter(m_lstUnit);

			// nFind ends as the index of the matching entry, because it is incremented only after
			// the comparison for that item fails.
			int nFind = 0;
			bool bFound = false;
			byte[] pSrcOID;

			if (unit.GetType() == typeof(CommonLib.Units.Device))
			{
				pSrcOID = ((Device)unit).m_byteOID;
			}
			else if (unit.GetType() == typeof(CommonLib.Units.Camera))
			{
				pSrcOID = ((Camera)unit).m_byteOID;
			}
			else if (unit.GetType() == typeof(CommonLib.Units.Video))
			{
				pSrcOID = ((Video)unit).m_byteOID;
			}
			else if (unit.GetType() == typeof(CommonLib.Units.AlarmIn))
			{
				pSrcOID = ((AlarmIn)unit).m_byteOID;
			}
			else if (unit.GetType() == typeof(CommonLib.Units.AlarmOut))
			{
				pSrcOID = ((AlarmOut)unit).m_byteOID;
			}
			else
			{
				pSrcOID = null;
			}

			byte[] pOID;

			foreach (var item in m_lstUnit)
			{
				if (item.GetType() == typeof(CommonLib.Units.Device))
				{
					pOID = ((Device)item).m_byteOID;
				}
				else if (item.GetType() == typeof(CommonLib.Units.Camera))
				{
					pOID = ((Camera)item).m_byteOID;
				}
				else if (item.GetType() == typeof(CommonLib.Units.Video))
				{
					pOID = ((CommonLib.Units.Video)item).m_byteOID;
				}
				else if (item.GetType() == typeof(CommonLib.Units.AlarmIn))
				{
					pOID = ((AlarmIn)item).m_byteOID;
				}
				else if (item.GetType() == typeof(CommonLib.Units.AlarmOut))
				{
					pOID = ((AlarmOut)item).m_byteOID;
				}
				else
				{
					pOID = null;
				}

				if (pSrcOID != null && pOID != null)
				{
					if (DeviceCenter.CompareOID(pSrcOID, pOID) == 0)
					{
						bFound = true;
						break;
					}
				}
				++nFind;
			}

			if (bFound)
			{
				CommonLib.Units.Unit newUnit;
				if (unit.GetType() == typeof(CommonLib.Units.Device))
				{
					newUnit = ((Device)unit).Copy();
				}
				else if (unit.GetType() == typeof(CommonLib.Units.Camera))
				{
					newUnit = ((Camera)unit).Copy();
				}
				else if (unit.GetType() == typeof(CommonLib.Units.Video))
				{
					newUnit = ((Video)unit).Copy();
				}
				else if (unit.GetType() == typeof(CommonLib.Units.AlarmIn))
				{
					newUnit = ((AlarmIn)unit).Copy();
				}
				else if (unit.GetType() == typeof(CommonLib.Units.AlarmOut))
				{
					newUnit = ((AlarmOut)unit).Copy();
				}
				else
				{
					newUnit = unit;
				}

				// RemoveAt followed by Insert at the same index keeps the list order, so the
				// replacement sits where the old unit was.
				m_lstUnit.RemoveAt(nFind);
				m_lstUnit.Insert(nFind, newUnit);

				Monitor.Exit(m_lstUnit);
				return 0;
			}

			Monitor.Exit(m_lstUnit);

			return -1;
		}

		/// <summary>
		/// The bool is marshalled as one byte for native callers. Only the first entry whose OID
		/// header is a device class and whose unit is a Device decides the answer. An unknown OID
		/// falls back to this session's m_nUID. False comes back when neither lookup finds a unit
		/// or there are no entries.
		/// </summary>
		unsafe public bool IsIpcam(xns_objects_tag* pXnsObjs)
		{
			unsafe{
				Unit unit;
				int i = 0;
				Device unitDevice;
				xns_object_tag* pXnsObj;

				byte[] pOID=new byte[10];
				int i32Count;
				i32Count = pXnsObjs->m_i32ObjNum;
				if (0 < i32Count)
				{
					for (i = 0; i < i32Count; ++i)
					{
						pXnsObj = pXnsObjs->m_pObjInfo + i;
						// Each native entry is read as raw memory: ten OID bytes are copied from 8
						// bytes past the start of each xns_object_tag, so this offset must match
						// the native layout. The same pOID buffer is reused for every entry.
						System.Runtime.InteropServices.Marshal.Copy((IntPtr)((long)pXnsObj + 8), pOID, 0, 10);

						// Only the first byte of m_OID, the header, picks the branch. Header
						// values not listed fall through the switch, and the loop moves on to the
						// next entry.
						switch (pXnsObj->m_OID[0])
						{
							case ((int)OID_HEADER.OID_NVR):
							case ((int)OID_HEADER.OID_DVR):
							case ((int)OID_HEADER.OID_DVS):
							case ((int)OID_HEADER.OID_ENCODER):
							case ((int)OID_HEADER.OID_DECODER):
								unit = GetObject(pOID);
								if (unit == null)
								{
									// When no unit has this OID, the session's own UID is tried
									// next.
									unit = GetObject(m_nUID);
									if (unit == null)
									{
										return false;
									}
								}

								// The as-cast also accepts subclasses of Device. A found unit that
								// is not a Device does not end the search, and the loop continues
								// with the next entry.
								unitDevice = unit as Device;
								if (unitDevice != null)
								{
									return CommonLib.Units.UnitUtil.IsIPCam(unitDevice);
								}
								break;
							case ((int)OID_HEADER.OID_ALARM_SENSOR):
							case ((int)OID_HEADER.OID_NVR_BNC_CAM):
							case ((int)OID_HEADER.OID_CAM):
							case ((int)OID_HEADER.OID_VIDEO):
							case ((int)OID_HEADER.OID_VIDEO_PAIR):
							case ((int)OID_HEADER.OID_AUDIO):
							case ((int)OID_HEADER.OID_METADATA):
							case ((int)OID_HEADER.OID_ALARM_EVENT):
							case ((int)OID_HEADER.OID_EXT_ALARM):
							case ((int)OID_HEADER.OID_SPEAKER):
							case ((int)OID_HEADER.OID_LIVE_SPEAKER):
							case ((int)OID_HEADER.OID_EXT_AUDIO):
							case ((int)OID_HEADER.OID_HTTP_CAMERA):
							case ((int)OID_HEADER.OID_HTTP_AUDIO):
							case ((int)OID_HEADER.OID_HTTP_SPEAKER):
							case ((int)OID_HEADER.OID_EXT_STREAM):
							case ((int)OID_HEADER.OID_XNSOID_COMMAND):
							case ((int)OID_HEADER.OID_XNSOID_OBJECT):
							case ((int)OID_HEADER.OID_XNSOID_SEQUENCE):
							case ((int)OID_HEADER.OID_XNSOID_STATUS):
							case ((int)OID_HEADER.OID_XNSOID_ZONE_VALUE):
							case ((int)OID_HEADER.OID_XNSOID_MAX):
								break;
						}
					}
				}			
			}

			return false;
		}

		public uint nStatus
		{
			// Setting writes the same status, cast to int, to every stored unit.
			set
			{
				Monitor.Enter(m_lstUnit);

				foreach (var item in m_lstUnit)
				{
					item.m_nStatus = (int)value;
				}

				Monitor.Exit(m_lstUnit);	
			}

			// Returns the status of the first unit whose exact type is Device, or 0 when there is
			// none. A 0 result therefore cannot be told apart from an empty list.
			get
			{
				Monitor.Enter(m_lstUnit);

				foreach (var item in m_lstUnit)
				{
					if (item.GetType() == typeof(Device))
					{
						Monitor.Exit(m_lstUnit);
						return (uint)item.m_nStatus;
					}
				}
				
				Monitor.Exit(m_lstUnit);
				return 0;
			}
		}
        /// <summary>
        /// With disposing true the fields are nulled here. With false the call goes through
        /// Finalize, which nulls the same two fields.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
				m_aOID = null;
				m_lstUnit = null;					
            }
            else
            {
                Finalize();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

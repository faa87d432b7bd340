/*
 * Static helpers that wrap each storage-server, network-disk, bookmark and ARB database operation
 * in a RequestDBObj and pass it to the DBMS manager input taken from the StrgSystemMan singleton.
 * Each helper builds a fresh request, sets m_nCommand to REQ_TYPE.INSERT whatever the operation,
 * and picks the operation through m_nQryMode. The int-returning helpers map a zero Request result
 * to 0 and anything else to -1. Select helpers hand the request's m_lstData back to the caller's
 * RequestObj, and CompactDB falls back to a repair mode. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Units;
using CommonLib.Control;

namespace DllStrgSystemMan
{
    /// <summary>
    /// Has no fields, and every method is static, so callers never need an instance.
    /// </summary>
    class _DBHandler
    {
        public _DBHandler()
        {

        }

        /// <summary>
        /// Replaces rather than duplicates. It first reads every stored server and issues a delete
        /// for each one whose m_nUID matches, then inserts. For example, with stored UIDs 3 and 5,
        /// inserting UID 5 deletes the old 5 before the new row is written. Delete results are
        /// ignored. If the select fails and returns null, the insert goes ahead without removing
        /// anything.
        /// </summary>
        public static int InsertStorageServer(CommonLib.Units.StorageServer storage)
        {
            RequestDBObj reqDBObj = new RequestDBObj();

            List<StorageServer> storageList = QueryAllStorageServer();
            if (storageList != null && storageList.Count > 0)
            {
                foreach (StorageServer sv in storageList)
                {
                    // Matching is by UID only, and the stored object sv, not the new one, is what
                    // gets passed to the delete.
                    if (sv.m_nUID == storage.m_nUID)
                        DeleteStorageServer(sv);
                }
            }

            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.StorageServer_INSERT;

            reqDBObj.m_qryObj = storage;


            // The DBMS input is looked up from the singleton on every call rather than held in a
            // field.
            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);

            int ret = -1;
            // Any nonzero result from Request is reported as -1, so callers cannot tell different
            // failure codes apart.
            if (pInput.Request(reqDBObj) == 0)
            {
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Unlike InsertStorageServer, nothing is looked up or removed first. The query mode alone
        /// tells the DBMS to update.
        /// </summary>
        public static int UpdateStorageServer(CommonLib.Units.StorageServer storage)
        {
            RequestDBObj reqDBObj = new RequestDBObj();

            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.StorageServer_UPDATE;

            reqDBObj.m_qryObj = storage;


            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);

            int ret = -1;
            if (pInput.Request(reqDBObj) == 0)
            {
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// InsertStorageServer also calls this, passing the stored server whose UID matches the one
        /// being inserted.
        /// </summary>
        public static int DeleteStorageServer(CommonLib.Units.StorageServer storage)
        {
            RequestDBObj reqDBObj = new RequestDBObj();

            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.StorageServer_DELETE;

            reqDBObj.m_qryObj = storage;


            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);

            int ret = -1;
            if (pInput.Request(reqDBObj) == 0)
            {
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Unlike InsertStorageServer, this does no duplicate check before inserting.
        /// </summary>
        public static int InsertNetworkDisk(NetworkDiskInfo disk)
        {
            RequestDBObj reqDBObj = new RequestDBObj();

            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.StorageServerDisk_INSERT;

            reqDBObj.m_qryObj = disk;


            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);

            int ret = -1;
            if (pInput.Request(reqDBObj) == 0)
            {
                ret = 0;
            }

            return ret;
        }

        public static int UpdateNetworkDisk(NetworkDiskInfo disk)
        {
            RequestDBObj reqDBObj = new RequestDBObj();

            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.StorageServerDisk_UPDATE;

            reqDBObj.m_qryObj = disk;


            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);

            int ret = -1;
            if (pInput.Request(reqDBObj) == 0)
            {
                ret = 0;
            }

            return ret;
        }

        public static int DeleteNetworkDisk(NetworkDiskInfo disk)
        {
            RequestDBObj reqDBObj = new RequestDBObj();

            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.StorageServerDisk_DELETE;

            reqDBObj.m_qryObj = disk;

            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);

            int ret = -1;
            if (pInput.Request(reqDBObj) == 0)
            {
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Needs at least one element in m_lstData, because only element 0 is sent. Any results the
        /// DBMS puts in the request are not copied back to the caller.
        /// </summary>
        public static int QueryBookmark(RequestObj ReqObj)
        {
            RequestDBObj reqDBObj = new RequestDBObj();

            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.BOOKMARK_QUERY;

            reqDBObj.m_qryObj = ReqObj.m_lstData[0];


            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);

            int ret = -1;
            if (pInput.Request(reqDBObj) == 0)
            {
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Sends only m_lstData[0], and leaves the caller's list untouched.
        /// </summary>
        public static int UpdateBookmark(RequestObj ReqObj)
        {
            RequestDBObj reqDBObj = new RequestDBObj();

            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.BOOKMARK_UPDATE;

            reqDBObj.m_qryObj = ReqObj.m_lstData[0];


            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);

            int ret = -1;
            if (pInput.Request(reqDBObj) == 0)
            {
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Sends only m_lstData[0] as the row to delete, so the list must not be empty.
        /// </summary>
        public static int DeleteBookmark(RequestObj ReqObj)
        {
            RequestDBObj reqDBObj = new RequestDBObj();

            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.BOOKMARK_DELETE;

            reqDBObj.m_qryObj = ReqObj.m_lstData[0];


            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);

            int ret = -1;
            if (pInput.Request(reqDBObj) == 0)
            {
                ret = 0;
            }

            return ret;
        }
        /// <summary>
        /// Returns 0 when the request succeeds and -1 otherwise; the caller gets the result list
        /// either way.
        /// </summary>
        public static int SelectBookmark(RequestObj ReqObj)
        {
            RequestDBObj reqDBObj = new RequestDBObj();

            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.BOOKMARK_SELECT;

            // The first element is read before the list is cleared below, so it survives as the
            // query object.
            reqDBObj.m_qryObj = ReqObj.m_lstData[0];


            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);

            int ret = pInput.Request(reqDBObj) == 0 ? 0 : -1;

            // Clear empties the caller's original list object before the reference is replaced.
            // Any other holder of that list sees it emptied too. Afterwards ReqObj.m_lstData and
            // reqDBObj.m_lstData are the same list.
            ReqObj.m_lstData.Clear();
            ReqObj.m_lstData = reqDBObj.m_lstData;


            return ret;
        }
        /// <summary>
        /// No query object is attached, so the incoming contents of ReqObj only matter as the list
        /// that gets cleared. The caller then receives the full result list, even when ret is -1.
        /// </summary>
        public static int SelectAllBookmark(RequestObj ReqObj)
        {
            RequestDBObj reqDBObj = new RequestDBObj();

            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.BOOKMARK_SELECT_ALL;


            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);

            int ret = pInput.Request(reqDBObj) == 0 ? 0 : -1;

            ReqObj.m_lstData.Clear();
            ReqObj.m_lstData = reqDBObj.m_lstData;

            return ret;
        }
        /// <summary>
        /// The whole RequestObj is sent as the query object, unlike the other bookmark calls, which
        /// send only m_lstData[0].
        /// </summary>
        public static int UpdateBookmarkCameraOID(RequestObj ReqObj)
        {
            // Any result data the DBMS writes into the request is not read back.
            RequestDBObj reqDBObj = new RequestDBObj();

            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.BOOKMARK_CAMERA_OID_UPDATE;

            // 북마크 카메라 UID 변경 쿼리
            reqDBObj.m_qryObj = ReqObj;

            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);

            // Unlike the select helpers, ReqObj.m_lstData is left as it was.
            int ret = pInput.Request(reqDBObj) == 0 ? 0 : -1;

            return ret;
        }

        /// <summary>
        /// Returns null when the request fails, and an empty list when it succeeds with no rows.
        /// InsertStorageServer checks for both cases.
        /// </summary>
        public static List<CommonLib.Units.StorageServer> QueryAllStorageServer()
        {
            RequestDBObj reqDBObj;
            List<StorageServer> storageList = new List<StorageServer>();

            reqDBObj = new RequestDBObj();
            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.StorageServer_SELECT;

            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);
            if (pInput.Request(reqDBObj) != 0)
            {
                return null;
            }

            // The foreach casts each result item to StorageServer, so the DBMS must fill m_lstData
            // with StorageServer objects for this mode.
            foreach (StorageServer info in reqDBObj.m_lstData)
            {
                storageList.Add(info);
            }

            return storageList;
        }

        /// <summary>
        /// The result list is handed back whether or not the request succeeded, so the caller
        /// should check ret before trusting the contents.
        /// </summary>
        public static int SelectAllARB(RequestObj ReqObj)
        {
            RequestDBObj reqDBObj = new RequestDBObj();

            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.ARB_SELECT;

            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);

            int ret = -1;
            if (pInput.Request(reqDBObj) == 0)
            {
                ret = 0;
            }

            ReqObj.m_lstData.Clear();
            ReqObj.m_lstData = reqDBObj.m_lstData;


            return ret;
        }
        /// <summary>
        /// Takes element 0 as the query object, then clears the caller's list before sending. On
        /// return ReqObj.m_lstData is empty whether or not the insert worked.
        /// </summary>
        public static int InsertARB(RequestObj ReqObj)
        {
            RequestDBObj reqDBObj = new RequestDBObj();

            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.ARB_INSERT;

            reqDBObj.m_qryObj = ReqObj.m_lstData[0];

            // The element is already held by m_qryObj, so clearing the list does not lose it.
            ReqObj.m_lstData.Clear();

            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);

            int ret = -1;
            if (pInput.Request(reqDBObj) == 0)
            {
                ret = 0;
            }

            return ret;
        }
        /// <summary>
        /// Same pattern as InsertARB: element 0 is sent and the caller's list is emptied
        /// beforehand.
        /// </summary>
        public static int UpdateARB(RequestObj ReqObj)
        {
            RequestDBObj reqDBObj = new RequestDBObj();

            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.ARB_UPDATE;

            reqDBObj.m_qryObj = ReqObj.m_lstData[0];

            ReqObj.m_lstData.Clear();

            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);

            int ret = -1;
            if (pInput.Request(reqDBObj) == 0)
            {
                ret = 0;
            }

            return ret;
        }
        /// <summary>
        /// Same pattern as InsertARB, using the delete mode, so the list must hold the row to
        /// delete as its first element.
        /// </summary>
        public static int DeleteARB(RequestObj ReqObj)
        {
            RequestDBObj reqDBObj = new RequestDBObj();

            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.ARB_DELETE;

            reqDBObj.m_qryObj = ReqObj.m_lstData[0];

            ReqObj.m_lstData.Clear();

            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);

            int ret = -1;
            if (pInput.Request(reqDBObj) == 0)
            {
                ret = 0;
            }

            return ret;
        }
        /// <summary>
        /// Even though this deletes all ARB rows, it still reads m_lstData[0] and sends it, so an
        /// empty list cannot be passed.
        /// </summary>
        public static int DeleteAllARB(RequestObj ReqObj)
        {
            RequestDBObj reqDBObj = new RequestDBObj();

            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.ARB_DELETE_ALL;

            reqDBObj.m_qryObj = ReqObj.m_lstData[0];

            ReqObj.m_lstData.Clear();

            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);

            int ret = -1;
            if (pInput.Request(reqDBObj) == 0)
            {
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Tries COMPACT_DB first. If that fails, it logs the failure and sends the same request
        /// again in COMPACT_DB_REPAIR mode. The result is 0 if either attempt succeeds: for
        /// example, a failed compaction followed by a successful repair returns 0.
        /// </summary>
        public static int CompactDB()
        {
            RequestDBObj reqDBObj = new RequestDBObj();

            reqDBObj.m_nCommand = REQ_TYPE.INSERT;
            reqDBObj.m_nQryMode = QUERY_MODE.COMPACT_DB;

            int ret;

            if (StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS).Request(reqDBObj) == 0)
            {
                ret = 0;

                NVRUtil.OutputDebugString(1, "CompactDB", String.Format("#### Strg - Compact DB Success!! "));
            }
            else
            {

                NVRUtil.OutputDebugString(1, "CompactDB", String.Format("#### Strg - Compact DB Failed!! "));

                // The same request object is reused. Only the mode changes, and m_nCommand keeps
                // its earlier value.
                reqDBObj.m_nQryMode = QUERY_MODE.COMPACT_DB_REPAIR;
                IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);
                ret = -1;
                if (pInput.Request(reqDBObj) == 0)
                {
                    ret = 0;
                }
            }

            return ret;
        }

        /// <summary>
        /// Sends a caller-built request unchanged. The caller sets the command, mode and query
        /// object, and reads any results back from the same object afterwards.
        /// </summary>
        public static int StrgRequestDB(RequestDBObj reqDBObj)
        {
            IManager.IManInput pInput = StrgSystemMan.GetInstance().GetInput(MAN_TYPE.DBMS);

            int ret = -1;
            if (pInput.Request(reqDBObj) == 0)
            {
                ret = 0;
            }

            return ret;
        }

    }
}

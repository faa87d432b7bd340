using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Control;
using CommonLib.IManager;
using CommonLib.Units;

namespace DllStrgSystemMan
{
    /******************************************************************************
     Class name     :   StrgSystemMan
     Description    :   스토리지 시스템 매니저 (hub of the storage program)
     * The managers joined to it get its input (GetInputSink) and give it theirs (AcceptInput).
     * It serves the database requests through _DBHandler, passes media from the media manager to
     * the record link, and serves the control objects the record service sends.
     * *****************************************************************************/
    public class StrgSystemMan : BaseMan
    {
        private static readonly StrgSystemMan m_StrgSystemMan = new StrgSystemMan();
        private Dictionary<MAN_TYPE, IManInput> m_dicInput = new Dictionary<MAN_TYPE, IManInput>();

        private StrgSystemMan()
        {
            m_nManType = MAN_TYPE.SYSTEM_MAN;
        }

        public static StrgSystemMan GetInstance()
        {
            return m_StrgSystemMan;
        }

        /// <summary>
        /// The input given to a joined manager of type manType: its requests and responses (the
        /// record service's control objects) are served as requests, its events come here, and the
        /// media manager's media goes on to the record service.
        /// </summary>
        public IManInputSink GetInputSink(MAN_TYPE manType)
        {
            return new ManInputSink(MAN_TYPE.SYSTEM_MAN, new DeleRequest(this.Request), new DeleOnResponse(this.Request),
                new DeleOnEvent(this.OnEvent), new DeleOnMedia(medObj => OnMedia(manType, medObj)));
        }

        /// <summary>The input of the joined manager of that type, or null.</summary>
        public IManInput GetInput(MAN_TYPE manType)
        {
            IManInput input;
            lock (m_dicInput)
            {
                m_dicInput.TryGetValue(manType, out input);
            }
            return input;
        }

        public override int AcceptInput(IManInput input)
        {
            lock (m_dicInput)
            {
                m_dicInput[input.ManType] = input;
            }
            return 0;
        }

        /// <summary>Starts the DB manager through its input.</summary>
        public override int StartService()
        {
            RequestObj reqObj = new RequestObj();
            reqObj.m_nCommand = REQ_TYPE.TYPE_REQUEST_STARTSERVICE;
            return GetInput(MAN_TYPE.DBMS).Request(reqObj);
        }

        public override int StopService()
        {
            RequestObj reqObj = new RequestObj();
            reqObj.m_nCommand = REQ_TYPE.TYPE_REQUEST_STOPSERVICE;
            return GetInput(MAN_TYPE.DBMS).Request(reqObj);
        }

        public override int PauseService()
        {
            return 0;
        }

        public override int ContinueService()
        {
            return 0;
        }

        /*************************************************************
         * API Name  : Request
         * Return    : Zero => success, -1 => fail or not a command of this hub
         * Description : 북마크, ARB, 스토리지 서버/네트워크 디스크 변경과 DB 요청(압축 포함)은 _DBHandler로,
         *               미디어 열기/닫기는 미디어 매니저로 전달한다.
         *************************************************************/
        public override int Request(RequestObj reqObj)
        {
            switch (reqObj.m_nCommand)
            {
                case REQ_TYPE.ADD_BOOKMARK:
                    return _DBHandler.QueryBookmark(reqObj);
                case REQ_TYPE.UPDATE_BOOKMARK:
                    // The old and the new bookmark of a camera whose OID changed.
                    if (reqObj.m_lstData.Count > 1)
                        return _DBHandler.UpdateBookmarkCameraOID(reqObj);
                    return _DBHandler.UpdateBookmark(reqObj);
                case REQ_TYPE.DELETE_BOOKMARK:
                    return _DBHandler.DeleteBookmark(reqObj);
                case REQ_TYPE.GET_BOOKMARK:
                    if (reqObj.m_nSubCommand == SUB_REQ_TYPE.ALL_OBJ_LIST)
                        return _DBHandler.SelectAllBookmark(reqObj);
                    return _DBHandler.SelectBookmark(reqObj);

                case REQ_TYPE.ADD_ARB_DB:
                    return _DBHandler.InsertARB(reqObj);
                case REQ_TYPE.UPDATE_ARB_DB:
                    return _DBHandler.UpdateARB(reqObj);
                case REQ_TYPE.DELETE_ARB_DB:
                    if (reqObj.m_nSubCommand == SUB_REQ_TYPE.ALL_OBJ_LIST)
                        return _DBHandler.DeleteAllARB(reqObj);
                    return _DBHandler.DeleteARB(reqObj);
                case REQ_TYPE.GET_ARB_DB:
                    return _DBHandler.SelectAllARB(reqObj);

                case REQ_TYPE.ADD_OBJECT:
                case REQ_TYPE.UPDATE_OBJECT:
                case REQ_TYPE.DELETE_OBJECT:
                    return ChangeObject(reqObj);

                case REQ_TYPE.QUERY_DB:
                    // A compaction falls back to repair; any other DB request goes as it is.
                    RequestDBObj reqDBObj = reqObj as RequestDBObj;
                    if (reqDBObj == null)
                        return -1;
                    if (reqDBObj.m_nQryMode == QUERY_MODE.COMPACT_DB)
                        return _DBHandler.CompactDB();
                    return _DBHandler.StrgRequestDB(reqDBObj);

                case REQ_TYPE.MEDIA_OPEN:
                case REQ_TYPE.MEDIA_CLOSE:
                    IManInput mediaInput = GetInput(MAN_TYPE.MEDIA_MAN);
                    return mediaInput == null ? -1 : mediaInput.Request(reqObj);
                case REQ_TYPE.REC_FIRST_INFO:
                    // The record service's first info lists the media it has asked for: they are
                    // opened (again, after the link dropped and closed them).
                    RequestObj reqOpen = new RequestObj();
                    reqOpen.m_nCommand = REQ_TYPE.MEDIA_OPEN;
                    reqOpen.m_nSeqID = reqObj.m_nSeqID;
                    reqOpen.m_lstData.AddRange(reqObj.m_lstData);
                    return Request(reqOpen);

                default:
                    return -1;
            }
        }

        /// <summary>Adds, updates or deletes the storage servers and network disks the request carries.</summary>
        private int ChangeObject(RequestObj reqObj)
        {
            int nRet = 0;
            foreach (BaseObj obj in reqObj.m_lstData)
            {
                StorageServer storage = obj as StorageServer;
                NetworkDiskInfo disk = obj as NetworkDiskInfo;
                int nObjRet = -1;
                if (storage != null)
                {
                    if (reqObj.m_nCommand == REQ_TYPE.ADD_OBJECT)
                        nObjRet = _DBHandler.InsertStorageServer(storage);
                    else if (reqObj.m_nCommand == REQ_TYPE.UPDATE_OBJECT)
                        nObjRet = _DBHandler.UpdateStorageServer(storage);
                    else
                        nObjRet = _DBHandler.DeleteStorageServer(storage);
                }
                else if (disk != null)
                {
                    if (reqObj.m_nCommand == REQ_TYPE.ADD_OBJECT)
                        nObjRet = _DBHandler.InsertNetworkDisk(disk);
                    else if (reqObj.m_nCommand == REQ_TYPE.UPDATE_OBJECT)
                        nObjRet = _DBHandler.UpdateNetworkDisk(disk);
                    else
                        nObjRet = _DBHandler.DeleteNetworkDisk(disk);
                }
                if (nObjRet != 0)
                    nRet = -1;
            }
            return nRet;
        }

        /// <summary>
        /// An event from the record link. When the link drops it lists the media requests it had
        /// open; they are closed at the media manager.
        /// </summary>
        public int OnEvent(EventObj evtObj)
        {
            NVRUtil.OutputDebugString(TRACE_LEVEL.SUCCESS, this, string.Format("[OnEvent] {0}", evtObj.m_nEventType));
            if (evtObj.m_nEventType != EVENT_TYPE.MEDIA_CLOSE)
                return 0;

            RequestObj reqObj = new RequestObj();
            reqObj.m_nCommand = REQ_TYPE.MEDIA_CLOSE;
            reqObj.m_lstData.AddRange(evtObj.m_lstData);
            return Request(reqObj);
        }

        /// <summary>Media from the cameras (the media manager) goes to the record service.</summary>
        public int OnMedia(MAN_TYPE manFrom, MediaObj medObj)
        {
            IManInputSink target = manFrom == MAN_TYPE.MEDIA_MAN ? GetInput(MAN_TYPE.RECORD_MAN) as IManInputSink : null;
            if (target == null || target.m_deleOnMedia == null)
                return -1;
            return target.m_deleOnMedia(medObj);
        }
    }
}

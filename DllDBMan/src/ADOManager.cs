using System;
using System.Collections.Generic;
using System.Text;
using CommonLib;
using CommonLib.Control;
using System.Diagnostics;


namespace DllDBMan
{
    /******************************************************************************
    Class name     :   ADOManager
    Description    :   ADO Manager
    * *****************************************************************************/
    class ADOManager
    {
        private String m_strDB;

        public ADOManager()
        { 
	    }

        public String DBName
        {
            get
            {
                return m_strDB;
            }
            set
            {
                m_strDB = value;
            }
        }

        public virtual RET_TYPE StartService()
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE StopService()
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE Connect()
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE Connect(string strFullPath)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE Disconnect()
        {
            return RET_TYPE.TYPE_OK;
        }

        /// <summary>
        /// Base answer is always false, so code that checks the connection sees it as not connected
        /// unless this is overridden.
        /// </summary>
        public virtual bool IsConnect()
        {
            return false;
        }

        public virtual DateTime GetConnectTime()
        {
            // Returns the current time rather than a stored connect time.
            return System.DateTime.Now;
        }

        public virtual RET_TYPE CompactDB()
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE CompactDB(string strDBFullPath)
        {
            return RET_TYPE.TYPE_OK;
        }
        /*************************************************************
       * API Name  : CreateDB
       * Input     : NULL
       * Output    : NULL
       * Return    : Zero => success
       *             Non-Zero => fail (0xC100xxxx)
       *             
       * Description : 관리자가 입력한 DB대한 파일을 만든다.
       *************************************************************/
        public virtual RET_TYPE CreateDB(String strDBName)
        {
            return RET_TYPE.TYPE_OK;
        }


        public virtual RET_TYPE IsDBFiles(int selectDB)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE RepairBackupFile()
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE CreateDBWithFullPath(string strDBFullPath)
        {
            return RET_TYPE.TYPE_OK;
        }

        /*************************************************************
         * API Name  : SelectSystemRoot
         * Input     : ref DBSystem aDBSystem, QryObj, Query MODE 
         * Output    : NULL
         * Return    : Zero => success
         *             Non-Zero => fail (0xC100xxxx)
         *             
         * Description : DB에서 모든 System Unit을 읽어온다.
         *************************************************************/
        public virtual RET_TYPE SelectSystemRoot(ref List<BaseObj> aUnit, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        /*************************************************************
          * API Name  : SelectMasterServerList
          * Input     : aMaster, QryObj, mode 
          * Output    : NULL
          * Return    : Zero => success
          *             Non-Zero => fail (0xC100xxxx)
          *             
          * Description : DB에서 Master Unit을 읽어온다.
          *************************************************************/
        public virtual RET_TYPE SelectMasterServerList(ref List<BaseObj> aMaster, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        /*************************************************************
         * API Name  : SelectStorageServerList
         * Input     : StorageUnit List, Query Mode
         * Output    : NULL
         * Return    : Zero => success
         *             Non-Zero => fail (0xC100xxxx)
         *             
         * Description : 데이터 베이스로부터 스토리지 서버 정보를 읽어 들인다.
         *************************************************************/
        public virtual RET_TYPE SelectStorageServerList(ref List<BaseObj> aStorage, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        /*************************************************************
         * API Name  : SelectDeviceList
         * Input     : DeviceUnit List, Query Mode
         * Output    : NULL
         * Return    : Zero => success
         *             Non-Zero => fail (0xC100xxxx)
         *             
         * Description : 주어진 장치 정보를 읽어 들인다.
         *************************************************************/
        public virtual RET_TYPE SelectDeviceList(ref List<BaseObj> aDevice, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        /*************************************************************
         * API Name  : SelectCameraList
         * Input     : CameraUnit List, Query Mode
         * Output    : NULL
         * Return    : Zero => success
         *             Non-Zero => fail (0xC100xxxx)
         *             
         * Description : 데이터 베이스로부터 카메라 유닛 정보를 읽어 들인다.
         *************************************************************/
        public virtual RET_TYPE SelectCameraList(ref List<BaseObj> aCamera, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE SelectCameraAlarmInWithCUID(ref List<BaseObj> aAlarmIn, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE SelectUserGroupCameraWithUGUID(ref List<BaseObj> aAuthCam, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        /*************************************************************
         * API Name  : SelectAlarmInList
         * Input     : AlarmInDevice List, Query Mode
         * Output    : NULL
         * Return    : Zero => success
         *             Non-Zero => fail (0xC100xxxx)
         *             
         * Description : 데이터 베이스로부터 알람 입력 정보를 읽어 들인다.
         *************************************************************/
        public virtual RET_TYPE SelectAlarmInList(ref List<BaseObj> aAlarmIn, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE SelectAlarmOutList(ref List<BaseObj> aAlarmOut, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        /*************************************************************
         * API Name  : SelectVideoList
         * Input     : VideoUnit List, Query Mode
         * Output    : NULL
         * Return    : Zero => success
         *             Non-Zero => fail (0xC100xxxx)
         *             
         * Description : 데이터 베이스로부터 비디오 정보를 읽어 들인다.
         *************************************************************/
        public virtual RET_TYPE SelectVideoList(ref List<BaseObj> aVideo, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        /*************************************************************
         * API Name  : SelectScheduleRecordList
         * Input     : ScheduleUnit List, Query Mode
         * Output    : NULL
         * Return    : Zero => success
         *             Non-Zero => fail (0xC100xxxx)
         *             
         * Description : 데이터 베이스로부터 녹화 스케줄 정보를 읽어 들인다.
         *************************************************************/
        public virtual RET_TYPE SelectScheduleRecordList(ref List<BaseObj> aSchedule, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE SelectScheduleLineWithSUIDAndWeek(ref List<BaseObj> aScheduleLine, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        /*************************************************************
         * API Name  : SelectHolidayList
         * Input     : HolidayUnit List, Query Mode
         * Output    : NULL
         * Return    : Zero => success
         *             Non-Zero => fail (0xC100xxxx)
         *             
         * Description : 주어진 휴일 정보를 읽어 들인다.
         *************************************************************/
        public virtual RET_TYPE SelectHolidayList(ref List<BaseObj> aHoliday, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        /*************************************************************
         * API Name  : SelectUserList
         * Input     : UserUnit List, Query Mode
         * Output    : NULL
         * Return    : Zero => success
         *             Non-Zero => fail (0xC100xxxx)
         *             
         * Description : 주어진 사용자 정보를 읽어 들인다.
         *************************************************************/
        public virtual RET_TYPE SelectUserList(ref List<BaseObj> aUser, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE SelectStorageDiskWithSUIDName(ref List<BaseObj> aDisk, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE SelectStorageDiskWithSUID(ref List<BaseObj> aDisk, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE SelectNetworkDiskWithSUIDName(ref List<BaseObj> aDisk, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE SelectNetworkDiskWithSUID(ref List<BaseObj> aDisk, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE SelectARBList(ref List<BaseObj> aARB, BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE SelectBookmarkWithCUID(BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE SelectBookmark(ref List<BaseObj> aBookmark, BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE SelectAllBookmarkList(ref List<BaseObj> aBookmark)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE SelectAllArchivingSchedule(ref List<BaseObj> aArchivingSchedule)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE SelectArchivingScheduleCamera(ref List<uint> aCameraUIDList, uint scheduleUID)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE SelectArchivingScheduleTask(ref List<uint> aTaskUIDList, uint scheduleUID)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE SelectAllArchivingTaskList(ref List<BaseObj> aArchivingTaskList)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE Initialize()
        {
            return RET_TYPE.TYPE_OK;
        }
        //_________________________INSERT start__________________________________
        /*************************************************************
         * API Name  : InsertUnit
         * Input     : QryObject, Query Mode
         * Output    : NULL
         * Return    : Zero => success
         *             Non-Zero => fail (0xC100xxxx)
         *             
         * Description : UnitQuery Object의 모든 유닛 정보를 주어진 
         *               매개 변수에 맞도록 DB에 저장한다.
         *************************************************************/
        public virtual RET_TYPE InsertUnit(ref BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE InsertARB(ref BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE InsertBookmark(ref BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE InsertRecordEvent(ref BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE SelectRecordEvent(ref BaseObj qryObj, ref List<BaseObj> lstObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE SelectRecordEvent(ref RequestDBObj reqDBObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE UpdateRecordEvent(ref BaseObj qryObj, ref int nCount)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE DeleteRecordEvent(ref BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE InsertArchivingScheduleCamera(uint scheduleUID, uint cameraUID)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE InsertArchivingScheduleTask(uint scheduleUID, uint taskUID)
        {
            return RET_TYPE.TYPE_OK;
        }

        //_________________________INSERT end____________________________________

        //_________________________Update start__________________________________
        /*************************************************************
         * API Name  : UpdateUnit
         * Input     : QryObject, Query Mode
         * Output    : NULL
         * Return    : Zero => success
         *             Non-Zero => fail (0xC100xxxx)
         *             
         * Description : Unit Message 에 주어진 정보 중 유닛의 UID를 
         *               이용하여 모든 정보를  DB에 갱신한다.
         *************************************************************/
        public virtual RET_TYPE UpdateUnit(BaseObj qryObj, QUERY_MODE mode)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE UpdateBookmarkCameraOID(BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        //_________________________UPDATE end____________________________________

        //_________________________DELETE start__________________________________
        /*************************************************************
         * API Name  : DeleteAll
         * Input     : NULL
         * Output    : NULL
         * Return    : Zero => success
         *             Non-Zero => fail (0xC100xxxx)
         *             
         * Description : 테이블 전체의 데이터를 삭제 시킨다.
         *************************************************************/
        public virtual RET_TYPE DeleteAll()
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE DeleteUnitWithUID(BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE DeleteUnitWithStatus(BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE DeleteUnitWithType(BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE DeleteStorageDiskWithSUIDName(BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE DeleteNetworkDiskWithSUIDName(BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE DeleteCameraAlarmInWithCUID(BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE DeleteUserGroupCameraWithUGUID(BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE DeleteScheduleLineWithSUID(BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE DeleteARB(BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE DeleteARBTimeline(BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE DeleteARBAllTimeline(BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE DeleteBookmark(BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE RSDataDeleteBookmark(BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE AutoDeleteBookmark(BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE DeleteArchivingScheduleCamera(BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }

        public virtual RET_TYPE DeleteArchivingScheduleTask(BaseObj qryObj)
        {
            return RET_TYPE.TYPE_OK;
        }
        //_________________________DELETE end____________________________________

        protected RET_TYPE ConvertbyteTTableTostrTTable(ref string strTTable, byte[] byteTTable)
        {
           // When the input is null, strTTable is left unchanged and TYPE_OK is still returned.
           if (byteTTable != null)
           {
               StringBuilder strBuilder = new StringBuilder();
               for(int i=0;i<(int)UNIT_LEN.RECORD_TIMETABLE; ++i)
               {
                   string strTmp = string.Format("{0:X}", byteTTable[i]);
                   strBuilder.Append(strTmp);
               }
               strTTable = strBuilder.ToString();
           }

           return RET_TYPE.TYPE_OK;
        }

        /// <summary>
        /// Reads 336 single characters as hex digits, one byte each, as the writer above stores
        /// them (0 to 9, then A to F for 10 to 15). Any non-hex character, or a string shorter
        /// than 336 characters, throws. byteTTable must already be allocated with at least 336
        /// bytes.
        /// </summary>
        protected RET_TYPE ConvertstrTTableTobyteTTable(ref byte[] byteTTable, string strTTable)
        {
            if (strTTable != null)
            {
                for (int i = 0; i < (int)UNIT_LEN.RECORD_TIMETABLE; ++i)
                {
                    byteTTable[i] = byte.Parse(strTTable.Substring(i,1), System.Globalization.NumberStyles.HexNumber);
                }
            }

            return RET_TYPE.TYPE_OK;
        }

        /// <summary>
        /// Calls to this method are removed when DEBUG is not defined, so their arguments are not
        /// evaluated in release builds.
        /// </summary>
        [Conditional("DEBUG")]
        protected void OutputDebugString(int level,string strMethod, string strMsg)
        {
            NVRUtil.OutputDebugString(level, this, string.Format("[{0}] {1}\n", strMethod, strMsg));
        }
    }
}

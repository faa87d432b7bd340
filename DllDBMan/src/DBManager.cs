using System;
using CommonLib.IManager;
using CommonLib;
using CommonLib.Control;

namespace DllDBMan
{
    /******************************************************************************
     Class name     :   DBManager
     Description    :   DB 매니저
     * *****************************************************************************/
    public class DBManager : BaseMan
    {
        /// <summary>
        /// Set once by the static constructor; stays null if construction threw, so GetInstance can
        /// return null and callers must check.
        /// </summary>
        private static readonly DBManager m_DBManager = null;
        /// <summary>
        /// Static but assigned in the private instance constructor, so it is shared by the one
        /// instance and is only valid once that instance exists.
        /// </summary>
        static private SystemControl m_sysCtrl;
        private DBManInputSink m_ISysManSink;
        private string strDBName = "";

        /// <summary>
        /// Runs once per AppDomain before first use. Exceptions are caught and only logged so the
        /// type initializer never fails; the singleton is left null instead.
        /// </summary>
        static DBManager()
        {
            try
            {
                NVRUtil.OutputDebugString("7-[Constructor] DBManager");
                m_DBManager = new DBManager();
            }
            catch (Exception ex)
            {
                NVRUtil.OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "DBManager", string.Format("### DllDBMan::DBManager::DBManager [{0}] ###\n",ex.Message));
            }
        }

        /// <summary>
        /// The sink wraps this.Request, so requests that reach the sink are handled by this
        /// instance's Request override.
        /// </summary>
        private DBManager() {
            m_nManType = MAN_TYPE.MANTYPE_DB;
            this.strDBName = "";

            m_ISysManSink = new DBManInputSink(new DeleRequest(this.Request));

            m_sysCtrl = new SystemControl();
        }

        /// <summary>
        /// Returns the instance made by the static constructor, or null if that construction
        /// failed.
        /// </summary>
        public static DBManager GetInstance()
        {
            return m_DBManager; 
        }

        public void Release()
        {
        }

        /// <summary>
        /// Empty or null names are rejected here. The field itself still starts as an empty string,
        /// so StartService can run before this is ever set.
        /// </summary>
        public string DBName {
            get { return this.strDBName; }
            set {
                if (value == null || value.Length == 0)
                    throw new ArgumentException("DBName cannot be blank", "DBName");
                this.strDBName = value;
            }
        }
       
        /*************************************************************
         * API Name  : StartServiceEx
         * Input     : Database file Full path
         * Output    : NULL
         * Return    : Zero => success
         *             Non-Zero => fail (0xC100xxxx)
         *             
         * Description : 주어진 파일(strDBFullPath) 경로를 사용하여 데이터 베이스 서비스를 시작한다.
         *************************************************************/
        public int StartServiceEx(string strDBFullPath)
        {
            int   nret = 0;
            nret = (int)m_sysCtrl.CreateDBWithFullPath(strDBFullPath);
            m_sysCtrl.StartService();
            
            return nret;
        }

        /*************************************************************
       * API Name  : StartService
       * Input     : NULL
       * Output    : NULL
       * Return    : Zero => success
       *             Non-Zero => fail (0xC100xxxx)
       *             
       * Description : 데이터 베이스 서비스를 시작한다.
       *************************************************************/
        public override int StartService()
        {
            int nret = 0;

            nret = (int)m_sysCtrl.CreateDB(this.strDBName);

            m_sysCtrl.StartService();
            
            return nret;
        }


        /// <summary>
        /// Does the same steps as StartService, but cannot be overridden.
        /// </summary>
        public int StartServiceRecord()
        {
            int nret = 0;

            nret = (int)m_sysCtrl.CreateDB(this.strDBName);

            m_sysCtrl.StartService();

            return nret;
        }

 
        /*************************************************************
       * API Name  : StopService
       * Input     : NULL
       * Output    : NULL
       * Return    : Zero => success
       *             Non-Zero => fail (0xC100xxxx)
       *             
       * Description : 데이터 베이스 서비스를 종료한다.
       *************************************************************/
        public override int StopService()
        {
            NVRUtil.OutputDebugString(TRACE_LEVEL.SUCCESS, this, string.Format("[Stop Service - Start]"));
            m_sysCtrl.StopService();
            NVRUtil.OutputDebugString(TRACE_LEVEL.SUCCESS, this, string.Format("[Stop Service - End]"));
            
            return 0;
        }

        /*************************************************************
       * API Name  : PauseService
       * Input     : NULL
       * Output    : NULL
       * Return    : Zero => success
       *             Non-Zero => fail (0xC100xxxx)
       *             
       * Description : 데이터 베이스 서비스를 일시정지한다.
       *************************************************************/
        public override int PauseService()
        {
	        return 0;
        }


        /*************************************************************
       * API Name  : ContinueService
       * Input     : NULL
       * Output    : NULL
       * Return    : Zero => success
       *             Non-Zero => fail (0xC100xxxx)
       *             
       * Description : 일시정지된 서비스를 다시 재개한다.
       *************************************************************/
        public override int ContinueService()
        {

            return 0;
        }

        /*************************************************************
       * API Name  : AcceptInput
       * Input     : Manager Input Interface Object
       * Output    : NULL
       * Return    : Zero => success
       *             Non-Zero => fail (0xC100xxxx)
       *             
       * Description : Imanger가 하위 매니저에게 제어 및 요청을 하기 위하여 호출하는 
       *               메소드 이다. 이를 통해 하위매니저는 Manger로 요청 할 수 있으며,
       *               Imanger는 하위 매니저로 제어할 수 있다.
       *************************************************************/
        public override int AcceptInput(IManager.IManInput input)
        {
            MAN_TYPE    manType = input.ManType;

            switch (manType)
            {
                case MAN_TYPE.MANTYPE_SYSTEM:
                    // Each system-manager call adds the same sink again, so repeated calls leave
                    // duplicates in m_lstInputSink.
                    this.m_lstInputSink.Add(m_ISysManSink);
                    m_ISysManSink.AcceptInput(input);  //ADD MAPPING

                    break;
                default:
                   return -1;
            }

	        return 0;
        }

        /*************************************************************
        * API Name  : Connect
        * Input     : Database file Full path
        * Output    : NULL
        * Return    : Zero => success
        *             Non-Zero => fail (0xC100xxxx)
        *             
        * Description : DB연결 작업을 한다. (OleDB Open)
        *************************************************************/
        public int Connect(string strFullPathDB)
        {
            return (int)m_sysCtrl.Connect(strFullPathDB);
        }


        /*************************************************************
       * API Name  : Disconnect
       * Input     : NULL
       * Output    : NULL
       * Return    : Zero => success
       *             Non-Zero => fail (0xC100xxxx)
       *             
       * Description : DB연결을 해제한다.
       *************************************************************/
        public int Disconnect()
        {
            int nRet;

            //Database disconnect
            nRet = (int)m_sysCtrl.Disconnect();

            return nRet;
        }

        /*************************************************************
       * API Name  : Compact
       * Input     : NULL
       * Output    : NULL
       * Return    : Zero => success
       *             Non-Zero => fail (0xC100xxxx)
       *             
       * Description : DB를 압축한다.
       *************************************************************/
        public int Compact()
        {
            int nRet;

            nRet = (int)m_sysCtrl.Compact();

            return nRet;
        }

        public int Compact(string strFullPathDB)
        {
            int nRet;

            nRet = (int)m_sysCtrl.Compact(strFullPathDB);

            return nRet;
        }

        /*************************************************************
          * API Name  : Request
          * Input     : NVRui의 요청값
          * Output    : NULL
          * Return    : Zero => success
          *             Non-Zero => fail (0xC100xxxx)
          *             
          * Description : NVRui의 요청에 따라 DB에 데이터를 요청한다.
          *               Imanger를 통하여 요청이 들어 오면 처리하는 메서드이다..
          *************************************************************/
        public override int Request(RequestObj reqObj)
        {
            int nRet = 0;
            
            if (reqObj.m_nCommand == REQ_TYPE.TYPE_REQUEST_STARTSERVICE)
            {
                nRet = StartService();
            }
            else if(reqObj.m_nCommand == REQ_TYPE.TYPE_REQUEST_STOPSERVICE)
            {
                StopService();
            }
            else
            {
    
                // Any other command must arrive as a RequestDBObj; a different RequestObj type
                // makes this cast throw InvalidCastException.
                RequestDBObj requestDBObj = (RequestDBObj)reqObj;
                
                nRet = (int)m_sysCtrl.Request(ref requestDBObj);
            } 

            return nRet;
        }
    }
}

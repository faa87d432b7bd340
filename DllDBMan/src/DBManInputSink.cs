/*
 * Bridges a manager input to the DB manager, which builds this sink around its own Request method:
 * requests go to that delegate, and responses go back out through the inherited OnResponse.
 */
using CommonLib;
using CommonLib.IManager;

namespace DllDBMan
{
    /******************************************************************************
    * Class name     :   DBManInputSink
    * Description    :   디비 매니저 Input Sink
    * *****************************************************************************/
    public class DBManInputSink : IManInputSink
    {
        private DeleRequest m_deleRequest;

        /// <summary>
        /// The delegate must not be null, because Request calls it without a check. Its return
        /// value becomes the request result unchanged.
        /// </summary>
        public DBManInputSink( DeleRequest deleRequest)
        {
            m_nManType = MAN_TYPE.MANTYPE_DB;
            m_deleRequest = deleRequest;
        }

        public override int Request(RequestObj reqObj)
        {
            return m_deleRequest(reqObj);
        }

        public int DoResponse(RequestObj resObj)
        {
            return OnResponse( resObj);
        }
    }
}

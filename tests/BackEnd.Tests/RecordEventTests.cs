/*
 * Checks DBManager's RecEvent operations on one recording-file database. m_strFullPathDB picks the
 * file, m_nQryMode picks the operation, and m_qryObj or m_lstQryObj carry the match keys. The test
 * builds the file from the schema embedded in DllDBMan, writes three rows, then selects, updates
 * and deletes in sequence. Each step counts on the rows left by the steps before it.
 */
using System.IO;
using System.Linq;
using CommonLib;
using CommonLib.Control;
using DllDBMan;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>RecEvent rows in the per-recording-file database the request names.</summary>
    [Collection("Settings")]
    public class RecordEventTests
    {
        /// <summary>
        /// Rows differ by hour: the minute is twice the hour and the event bytes end with the hour.
        /// For example, Event(2) gives minute 4 and event bytes {1, 2}.
        /// </summary>
        private static RecordEvent Event(int nHour, string strFile = "f1.dat")
        {
            return new RecordEvent { m_sCamOID = "0102030405060708090A", m_sDate = "20240105", m_sFileName = strFile, m_nHour = nHour, m_nMin = nHour * 2, m_btEvent = new byte[] { 1, (byte)nHour }, m_btUserEvent = new byte[] { 9 }, m_nEventCnt = 2, m_nDrive = 4 };
        }

        /// <summary>
        /// Returns DBManager's result code and hands back the request, so the caller can read
        /// m_lstData, m_nUpdateCount or each query's m_nResCode.
        /// </summary>
        private static int Req(QUERY_MODE mode, string strFile, RecordEvent qry, out RequestDBObj req, params RecordEvent[] lstQry)
        {
            req = new RequestDBObj { m_nQryMode = mode, m_qryObj = qry, m_strFullPathDB = strFile };
            req.m_lstQryObj.AddRange(lstQry);
            return DBManager.GetInstance().Request(req);
        }

        [Fact]
        public void InsertSelectUpdateDelete()
        {
            using (DBInstall install = new DBInstall())
            {
                // A per-file database made from the shipped RecEvent script.
                string strFile = install.m_strPath + "rec.mdb";
                using (StreamReader reader = new StreamReader(typeof(DBManager).Assembly.GetManifestResourceStream("DllDBMan.Schema.RecEvent.sql")))
                    DBInstall.Sql(strFile, reader.ReadToEnd());
                RequestDBObj req;
                // File f1 gets hours 1 and 2, and file f2 gets hour 3.
                foreach (RecordEvent ev in new[] { Event(1), Event(2), Event(3, "f2.dat") })
                    Assert.Equal(0, Req(QUERY_MODE.QM_FILE_WRITE_HOUR, strFile, ev, out req));

                // One file and hour; one file, every hour; many queries, one of them a whole day.
                Assert.Equal(0, Req(QUERY_MODE.QM_SELECT_FILE_OP_LIST, strFile, Event(2), out req));
                RecordEvent r = (RecordEvent)req.m_lstData.Single();
                Assert.Equal(new object[] { 2, 4, 4, "f1.dat" }, new object[] { r.m_nHour, r.m_nMin, r.m_nDrive, r.m_sFileName });
                Assert.Equal(new byte[] { 1, 2 }, r.m_btEvent);
                // Hour 0 matches every hour of f1, which gives two rows. The f2 row is left out.
                Assert.Equal(0, Req(QUERY_MODE.QM_SELECT_FILE_OP_LIST, strFile, Event(0), out req));
                Assert.Equal(2, req.m_lstData.Count);
                RecordEvent day = Event(0, "");
                day.m_nYear = 2024;
                // Event(1) matches one row. The day query with an empty file name matches all
                // three rows, giving 4 in total. Each listed query gets result code 0.
                Assert.Equal(0, Req(QUERY_MODE.QM_SELECT_FILE_OP_LIST, strFile, null, out req, Event(1), day));
                Assert.Equal(4, req.m_lstData.Count);
                Assert.Equal(new[] { 0, 0 }, req.m_lstQryObj.Cast<RecordEvent>().Select(q => q.m_nResCode));
                Assert.Equal(2024, ((RecordEvent)req.m_lstData[3]).m_nYear);
                // No row has hour 5, so the select reports RET_NO_EXIST instead of 0.
                Assert.Equal((int)RET_TYPE.RET_NO_EXIST, Req(QUERY_MODE.QM_SELECT_FILE_OP_LIST, strFile, Event(5), out req));

                // Update by key and hour: the count tells whether a row matched.
                RecordEvent upd = Event(1);
                upd.m_nSec = 33;
                upd.m_btUserEvent = new byte[] { 7, 7 };
                Assert.Equal(0, Req(QUERY_MODE.QM_FILE_OP, strFile, upd, out req));
                Assert.Equal(1, req.m_nUpdateCount);
                Req(QUERY_MODE.QM_SELECT_FILE_OP_LIST, strFile, Event(1), out req);
                Assert.Equal(new object[] { 33, 2 }, new object[] { ((RecordEvent)req.m_lstData[0]).m_nSec, ((RecordEvent)req.m_lstData[0]).m_btUserEvent.Length });
                // An update that matches no row still returns 0. Only m_nUpdateCount, here 0,
                // shows the miss.
                Assert.Equal(0, Req(QUERY_MODE.QM_FILE_OP, strFile, Event(9), out req));
                Assert.Equal(0, req.m_nUpdateCount);

                // Delete one hour, then everything on the drive.
                Assert.Equal(0, Req(QUERY_MODE.QM_DELETE_FILE_OP_ALL, strFile, Event(2), out req));
                // Removing f1 hour 2 leaves f1 hour 1 and f2 hour 3.
                Assert.Equal(2L, DBInstall.Sql(strFile, "SELECT COUNT(*) FROM RecEvent"));
                // A query with only the drive set removes the remaining rows on drive 4.
                Assert.Equal(0, Req(QUERY_MODE.QM_DELETE_FILE_OP_ALL, strFile, new RecordEvent { m_nDrive = 4 }, out req));
                Assert.Equal(0L, DBInstall.Sql(strFile, "SELECT COUNT(*) FROM RecEvent"));
            }
        }
    }
}

using System;
using log4net;
using log4net.Config;

namespace DllLogMan
{
    public partial class DllLogManager
    {
        #region 기본 로그 설정

        /// <summary>
        /// The built-in configuration, used when Bin/Service/&lt;strProcess&gt;_config.xml is missing:
        /// every logger of this repository writes at Debug level through the rolling file appender
        /// of GetFileAppender, Log/Repository/&lt;strProcess&gt;_yyyy-MM-dd.
        /// </summary>
        private void DefaultConfigureLog(string strProcess)
        {
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(DllLogManager).Assembly), GetFileAppender(strProcess));
        }

        #endregion
    }
}

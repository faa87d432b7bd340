using System;

namespace CommonLib.Control
{
    /// <summary>카메라 역광 보정 설정</summary>
    [Serializable]
    public class ImageCameraBacklight : BaseCtrl
    {
    }

    /// <summary>카메라 노출 설정</summary>
    [Serializable]
    public class ImageCameraExposure : BaseCtrl
    {
    }

    /// <summary>카메라 주야간 설정</summary>
    [Serializable]
    public class ImageCameraDayNight : BaseCtrl
    {
    }

    /// <summary>One time range of a media request.</summary>
    [Serializable]
    public class MediaTime : BaseObj
    {
        /// <summary>시작 시간</summary>
        public DateTime m_tStart;
        /// <summary>종료 시간</summary>
        public DateTime m_tEnd;
    }

    /// <summary>
    /// Usage of one camera on a monitored server.
    /// </summary>
    [Serializable]
    public class MonitoringCameraInfo : BaseObj
    {
    }
}

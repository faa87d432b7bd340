/*
 * Declares the int-returning delegate signatures for handling request, response, media and event
 * objects; only DeleRequestSync passes its RequestObj by ref.
 */
namespace CommonLib.IManager
{
    #region DeleOnResponse
    /// <summary>dele on response</summary>
    public delegate int DeleOnResponse(RequestObj ResObj);
    #endregion
    #region DeleRequestSync
    /// <summary>dele request sync</summary>
    public delegate int DeleRequestSync(ref RequestObj ReqObj);
    #endregion
    #region DeleOnMedia
    /// <summary>dele on media</summary>
    public delegate int DeleOnMedia(MediaObj MedObj);
    #endregion
    #region DeleOnEvent
    /// <summary>dele on event</summary>
    public delegate int DeleOnEvent(EventObj EvtObj);
    #endregion
    #region DeleRequest
    /// <summary>
    /// Unlike DeleRequestSync, the handler cannot replace the caller's RequestObj reference.
    /// </summary>
    public delegate int DeleRequest(RequestObj ReqObj);
    #endregion
}

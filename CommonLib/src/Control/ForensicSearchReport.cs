/*
 * Serializable data for forensic search: a float point, a detection area polygon with an enable
 * flag, and a virtual rule with its type, detect type and points. ForensicSearchReport is one
 * event record that ties a detected object ID to a rule ID, an event time and two event types.
 */
using System;
using System.Collections.Generic;

namespace CommonLib.Control
{
    /// <summary>
    /// This PointF is a reference type with public fields and is separate from
    /// System.Drawing.PointF.
    /// </summary>
    [Serializable]
    public class PointF
    {
        public float X;
        public float Y;
        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }
    }
    [Serializable]
    public class DetectionArea
    {
        public bool m_bEnable;

        public List<PointF> m_lstPoint;
        public DetectionArea()
        {
            m_bEnable = false;
            // Creating the list here means m_lstPoint is non-null after construction; VirtualRule
            // does the same.
            m_lstPoint = new List<PointF>();
        }
    }
    [Serializable]
    public class VirtualRule
    {
        public uint m_nRuleID;
        public IV_RULE_TYPE m_nIvRuleType;
        public IV_RULE_DETECT_TYPE m_nIvRuleDetectType;
        public List<PointF> m_lstPoint;
        public bool m_bEnable;
        public VirtualRule()
        {
            m_nRuleID = 0;
            m_nIvRuleType = IV_RULE_TYPE.NONE;
            m_nIvRuleDetectType = IV_RULE_DETECT_TYPE.NONE;
            m_lstPoint = new List<PointF>();
            m_bEnable = false;
        }
    }
    [Serializable]
    public class ForensicSearchReport
    {
        public uint m_nVaObjectID; // Detected Object ID.
        public uint m_nRuleID;
        public uint m_tEvent;
        public EVENT_TYPE m_nEventType;
        public IV_EVENT_TYPE m_nIvEventType;    // VA Rule Event.

        public ForensicSearchReport(uint nVaObjectID, uint nRuleID, uint tEvent, EVENT_TYPE et, IV_EVENT_TYPE ivEt)
        {
            m_nVaObjectID = nVaObjectID;
            m_nRuleID = nRuleID;
            m_tEvent = tEvent;
            m_nIvEventType = ivEt;
            m_nEventType = et;
        }

        /// <summary>
        /// IDs and the event time stay at 0, and both event types are set to NONE.
        /// </summary>
        public ForensicSearchReport()
        {
            m_nIvEventType = IV_EVENT_TYPE.NONE;
            m_nEventType = EVENT_TYPE.NONE;
        }
    }
}

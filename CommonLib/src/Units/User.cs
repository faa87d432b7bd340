using System;
using System.Collections.Generic;

namespace CommonLib.Units
{
    /// <summary>
    /// A user (UNIT_TYPE USER) or a user group (USER_GROUP). A user's m_nParentLID is its group,
    /// whose authorised cameras the user takes.
    /// </summary>
    [Serializable]
    public class User : Unit
    {
        public string m_strPassword;
        public string m_strPhone;
        public string m_strEmail;
        public USER_CAP m_nFuncPermission;
        public List<uint> m_lstAuthCameraUID;

        public User()
        {
            m_strPassword = "";
            m_strPhone = "";
            m_strEmail = "";
            m_lstAuthCameraUID = new List<uint>();
        }
    }
}

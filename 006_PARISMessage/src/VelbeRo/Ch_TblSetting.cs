/*
 * Holds one named setting with a string value and an optional user key.
 */
using System;

namespace PARISMessage.VelbeRo
{
    [Serializable]
    public class Ch_TblSetting
    {
        public virtual int ID { get; set; }
        public virtual string SettingName { get; set; }
        public virtual string Value { get; set; }
        public virtual Nullable<int> FK_UserID { get; set; }
    }
}

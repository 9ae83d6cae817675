/*
 * Holds one quick button row: its numeric key, caption text and content text.
 */
using System;

namespace PARISMessage.VelbeRo
{
    [Serializable]
    public class Ch_TblCallQuickBtn
    {
        public virtual int ButtonID { get; set; }
        public virtual string Caption { get; set; }
        public virtual string Content { get; set; }
    }
}

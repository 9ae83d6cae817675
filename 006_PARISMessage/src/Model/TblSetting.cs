/*
 * Holds one named setting with a string value, tied to a user through the nullable FK_UserID or
 * left unowned.
 */
using System;

namespace PARISMessage.Model
{
	[Serializable]
	public class TblSetting
	{
		public virtual int SettingID { get; set; }
		public virtual int? FK_UserID { get; set; }
		public virtual string SettingName { get; set; }
		public virtual string SettingValue { get; set; }
		
		public TblSetting()
		{
		}
	}
	
}

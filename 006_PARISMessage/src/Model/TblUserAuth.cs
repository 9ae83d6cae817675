/*
 * Holds one user's account record: login name and password, display name, four feature flags, an
 * integer of access rights and an optional default AET.
 */
using System;

namespace PARISMessage.Model
{
    [Serializable]
    public class TblUserAuth
	{
		/// <summary>
		/// A new user starts with CentralConfig on and the other three flags off, until set
		/// otherwise.
		/// </summary>
		public TblUserAuth()
		{
			RunViewer = false;
			CentralConfig = true;
			RunReportTool = false;
			EditReport = false;
		}

		public virtual int ID { get; set; }
		public virtual string Username { get; set; }
		public virtual string Password { get; set; }
		public virtual bool RunViewer { get; set; }
		public virtual bool CentralConfig { get; set; }
		public virtual bool RunReportTool { get; set; }
		public virtual bool EditReport { get; set; }
		public virtual string RealName { get; set; }
		public virtual int PARISAccessRights { get; set; }
		/// <summary>
		/// DefaultAETId is nullable, so a user may have no default AET.
		/// </summary>
		public virtual int? DefaultAETId { get; set; }
	}
}

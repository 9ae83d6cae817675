/*
 * Entity for tblCheck rows, with a key the database generates, a non-null CheckDate and four
 * non-null decimal values.
 */
using System;
using PARISMessage.Model;
namespace PARISMessage.Model
{
    [Serializable]
 	public class TblCheck
	{
        public TblCheck() {}
		
		#region Properties
		
		/// <summary>
        /// Primary Key
        /// </summary>
		public virtual int CheckID { get; set; }
		public virtual DateTime CheckDate { get; set; }
		public virtual decimal CheckArchiveSpace { get; set; }
		public virtual decimal CheckArchiveSpaceFree { get; set; }
		public virtual decimal CheckArchiveSpaceUsed { get; set; }
		public virtual decimal CheckArchiveSpaceUsedNew { get; set; }
		
		#endregion
 	}
}

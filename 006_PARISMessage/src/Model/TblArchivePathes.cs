/*
 * Entity for an archive row, with path and UNC strings for an archive and its mirror, an int size,
 * an optional Active flag, and a Changed flag that starts as true.
 */
using System;
using PARISMessage.Model;
namespace PARISMessage.Model
{
    [Serializable]
 	public class TblArchivePathes
	{
        public TblArchivePathes() { this.Changed = true; }
		
		#region Properties
		
		/// <summary>
        /// Primary Key
        /// </summary>
		public virtual int ArchiveID { get; set; }
		public virtual string ArchivePath { get; set; }
		public virtual string ArchiveUNC { get; set; }
		public virtual string MirrorPath { get; set; }
		public virtual string MirrorUNC { get; set; }
		public virtual int ArchiveSize { get; set; }
		/// <summary>
		/// Nullable so that a missing value stays null instead of turning into false.
		/// </summary>
		public virtual Nullable<bool> Active { get; set; }
		public virtual bool Changed { get; set; }
		
		#endregion
 	}
}

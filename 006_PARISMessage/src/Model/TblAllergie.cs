/*
 * Entity for tblAllergie rows, with an application-assigned integer key and a name that may be
 * null.
 */
using System;
using PARISMessage.Model;
namespace PARISMessage.Model
{
    [Serializable]
 	public class TblAllergie
	{
        public TblAllergie() {}
		
		#region Properties
		
		/// <summary>
        /// Primary Key
        /// </summary>
		public virtual int AllergieID { get; set; }
		public virtual string AllergieName { get; set; }
		
		#endregion
 	}
}

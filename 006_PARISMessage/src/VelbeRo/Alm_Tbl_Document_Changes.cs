namespace PARISMessage.VelbeRo
{
	#region AUTOMATICALLY GENERATED CODE! DO NOT EDIT BELOW BY HAND!

	using System;


	[Serializable]
	public class Alm_Tbl_Document_Changes
	{
		public Alm_Tbl_Document_Changes() {}

		public virtual int DocumentChangesID { get; set; }

		public virtual int? FKDocumentID { get; set; }

		public virtual DateTime? ChangeDate { get; set; }

		public virtual int? FKChangedByUserID { get; set; }
    }


	#endregion
}

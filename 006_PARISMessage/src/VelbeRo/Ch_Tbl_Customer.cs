/*
 * Holds one customer record as plain data, with one computed member. PraxisIDForDisplay derives a
 * practice id from FK_CustomerTypeID, FK_PraxisID and CustomerID, and Praxis links to another
 * record of the same type. All members are virtual, so a runtime proxy subclass can override them.
 */
using System;

namespace PARISMessage.VelbeRo
{
    /// <summary>
    /// The entity representation for the Ch_Tbl_Customer in the database.
    /// </summary>
   [Serializable]
	public class Ch_Tbl_Customer
	{
	
		#region Constructor
	
		public Ch_Tbl_Customer(){}
	
		#endregion
	
		#region Public Properties
	
		public virtual int CustomerID { get; set; } 
		public virtual string FirstName { get; set; } 
		public virtual string LastName { get; set; } 
		public virtual string Location { get; set; } 
		public virtual string Phone { get; set; } 
		public virtual string KeyWords { get; set; } 
		public virtual string TimeZoneID { get; set; } 
		public virtual string Notes { get; set; } 
		public virtual string MobilePhone { get; set; } 
		public virtual string Street { get; set; } 
		public virtual string ZipCode { get; set; } 
		public virtual string Country { get; set; } 
		public virtual string InstitutionName { get; set; } 
		public virtual string Fax { get; set; } 
		public virtual byte? HasContract { get; set; } 
		public virtual byte? InCallWorklist { get; set; } 
		public virtual string ServiceInfo { get; set; } 
		public virtual string PMS { get; set; } 
		public virtual int? FKUserGroupID { get; set; } 
		public virtual string WebSite { get; set; } 
		public virtual string MiddleName { get; set; } 
		public virtual string Email { get; set; } 
		public virtual int? FK_Status1ID { get; set; } 
		public virtual int? FK_Status2ID { get; set; } 
		public virtual int? FK_PraxisID { get; set; } 
		public virtual int? FK_CustomerTypeID { get; set; }
        public virtual string Title { get; set; }
        public virtual string Salutation { get; set; }
        public virtual string ContactPerson { get; set; }
        public virtual string Speciality { get; set; }

        public virtual Ch_Tbl_Customer Praxis { get; set; }

        public virtual int? PraxisIDForDisplay
        {
            get
            {
                // Type 3 falls back to the customer's own id when FK_PraxisID is null; every other
                // type returns FK_PraxisID as is. Example: type 3, FK_PraxisID null, CustomerID 42
                // gives 42; type 1 with FK_PraxisID null gives null.
                return this.FK_CustomerTypeID == 3 ? (this.FK_PraxisID ?? this.CustomerID) : this.FK_PraxisID;


            }
            // Assignments are discarded, so the value always follows the three source properties.
            set
            {
            }
        }
	
		#endregion
	}
}

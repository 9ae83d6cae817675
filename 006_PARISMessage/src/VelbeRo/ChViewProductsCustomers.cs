namespace PARISMessage.VelbeRo
{
    using System;

    /// <summary>
    /// Product licence row per customer; ChViewProductsCustomersMap maps it to the
    /// CH_VIEW_PRODUCTS_CUSTOMERS view.
    /// </summary>
    [Serializable]
    public class ChViewProductsCustomers
    {
        public virtual Guid Id { get; set; }
        public virtual string ProductName { get; set; }
        public virtual string VersionNumber { get; set; }
        public virtual int? NumberOfLicences { get; set; }
        public virtual string CusrtomerWS_id { get; set; }
        public virtual string LastName { get; set; }
        public virtual string Location { get; set; }
        public virtual string ProductVersion { get; set; }

    }
}

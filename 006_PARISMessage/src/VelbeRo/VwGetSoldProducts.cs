/*
 * Serializable record pairing a product with a customer, a nullable sales count and the customer's
 * phone and fax fields, keyed by a Guid; its members are virtual, like the mapped entities.
 */
namespace PARISMessage.VelbeRo
{
    using System;

    [Serializable]
    public class VwGetSoldProducts
    {
        public virtual Guid Id { get; set; }
        public virtual int? NumberOfSales { get; set; }
        public virtual int ProductID { get; set; }
        public virtual string ProductName { get; set; }
        public virtual int CustomerID { get; set; }
        public virtual string Customer { get; set; }
        public virtual string Phone { get; set; }
        public virtual string MobilePhone { get; set; }
        public virtual string Fax { get; set; }
    }
}

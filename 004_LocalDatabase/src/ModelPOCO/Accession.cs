/*
 * Holds an accession number with an integer Id; its members are virtual so NHibernate can proxy
 * it.
 */
namespace LocalDatabase.ModelPOCO
{
    public class Accession
    {



        public virtual int Id { get; set; }
        public virtual string AccessionNumber { get; set; }
    }
}

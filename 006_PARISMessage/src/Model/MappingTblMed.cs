/*
 * Defines an entity with an assigned integer key MedID and two optional text columns, Medikament
 * and MedArt, of up to 255 characters each, and maps it to tblMed.
 */
using System;

using FluentNHibernate.Mapping;


namespace PARISMessage.Model
{
	/// <summary>
	/// Fluent NHibernate mapping for namespace PARISMessage.Model class TblMed
	/// </summary>
    [Serializable]
    public class TblMed
	{
		public TblMed()
		{
		}
		/// <summary>Primary Key</summary>
		public virtual int MedID
		{
			get;
			set;
		}

		public virtual string Medikament
		{
			get;
			set;
		}

		public virtual string MedArt
		{
			get;
			set;
		}
	}

	public class TblMedMap : ClassMap<TblMed>
	{
		public TblMedMap()
		{
			Table(@"tblMed");
			LazyLoad();

			// MedID must be set before saving, otherwise the default of 0 is used as the key.
			Id(x => x.MedID)
				.Column("MedID")
                .CustomType("Int32")
				.Access.Property()
				.CustomSqlType("int")
				.Not.Nullable()
				.Precision(10)
				.GeneratedBy.Assigned();

			Map(x => x.Medikament)
				.Column("Medikament")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(255);

			Map(x => x.MedArt)
				.Column("MedArt")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(255);
		}
	}
}

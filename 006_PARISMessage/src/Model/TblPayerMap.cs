/*
 * Maps TblPayer to table tblPayer: a key plus eight contact columns (name, address parts, email,
 * phone, fax), each stored under its own name.
 */
using System;

using FluentNHibernate.Mapping;

namespace PARISMessage.Model
{
	public class TblPayerMap : ClassMap<TblPayer>
	{
		public TblPayerMap()
		{
			Table("tblPayer");
			LazyLoad();
			// PayerID is assigned, not generated, so the caller must set a unique ID before
			// saving; NHibernate never asks the database for one.
			Id(x => x.PayerID).Column("PayerID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(10).GeneratedBy.Assigned();
			Map(x => x.Name).Column("Name");
			Map(x => x.StreetAddress).Column("StreetAddress");
			Map(x => x.State).Column("State");
			Map(x => x.ZipCode).Column("ZipCode");
			Map(x => x.Email).Column("Email");
			Map(x => x.Phone).Column("Phone");
			Map(x => x.City).Column("City");
			Map(x => x.Fax).Column("Fax");
		}
	}
}

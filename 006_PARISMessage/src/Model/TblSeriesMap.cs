/*
 * Maps series rows onto the tblSeries table. SeriesID is assigned, so callers set it before
 * saving. The scalar foreign-key properties write their columns, and the Modality and Study
 * references read the same columns and load eagerly.
 */
using PARISMessage.Model.Abstract;
using PARISMessage.Model;
using System;
using FluentNHibernate.Mapping;

namespace PARISMessage.Model
{
	public class TblSeriesMap : ClassMap<TblSeries>
	{
		public TblSeriesMap()
		{
			Table("tblSeries");
			LazyLoad();
			Id(x => x.SeriesID).Column("SeriesID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(10).GeneratedBy.Assigned();
			Map(x => x.FKeyStudyID).Column("FKeyStudyID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Not.Nullable().Precision(10);
			Map(x => x.SeriesUID).Column("SeriesUID").CustomType("String").Access.Property().Generated.Never().Not.Nullable().Length(100);
			Map(x => x.SeriesCBA).Column("SeriesCBA").CustomType("String").Access.Property().Generated.Never().Length(50);
			Map(x => x.SeriesNr).Column("SeriesNr").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			// The database default of 1 only applies to inserts that leave the column out;
			// NHibernate normally writes every mapped property, so the entity's own value is what
			// gets stored.
			Map(x => x.Changed).Column("Changed").CustomType("Boolean").Access.Property().Generated.Never().Default("1").CustomSqlType("bit").Not.Nullable();
			// FKeyModalityID is mapped twice, once as a scalar and once through the Modality
			// reference: only the scalar writes the column, the reference only reads it.
			Map(x => x.FKeyModalityID).Column("FKeyModalityID");
			References(x => x.Modality).Column("FKeyModalityID").Not.LazyLoad().Nullable().Not.Insert().Not.Update();
			// FKeyStudyID is also shared: the scalar writes it, and Study only reads it.
			References(x => x.Study).Column("FKeyStudyID").Not.LazyLoad().Nullable().Not.Insert().Not.Update();
		}		
	}
}

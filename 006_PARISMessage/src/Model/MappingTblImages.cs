/*
 * Defines the image entity, one row of tblImages, and its Fluent NHibernate mapping. Each image
 * belongs to a series through FKeySeriesID, which is exposed both as a plain integer and as an
 * eagerly loaded TblSeries reference, and only the integer is written. Most numeric, date and text
 * columns are nullable, while ImageID, FKeySeriesID, ImageUID and Changed are required. New
 * instances start with Changed true and XRayDose "0", matching the column defaults in the mapping.
 */
using System;

using NHibernate;
using NHibernate.Connection;
using NHibernate.Cfg;
using NHibernate.Type;
using NHibernate.Tool.hbm2ddl;

using FluentNHibernate.Mapping;
using System.Linq.Expressions;

namespace PARISMessage.Model
{
	/// <summary>
	/// Fluent NHibernate mapping for namespace PARISMessage.Model class TblImages
	/// </summary>
    [Serializable]
	public class TblImages
	{
		/// <summary>
		/// These values match the Default("1") and Default("0") clauses in the map, so an object
		/// created in code and then saved carries the same values that a row gets from the column
		/// defaults.
		/// </summary>
		public TblImages()
		{
			Changed = true;
			XRayDose = "0";
        }
		/// <summary>Primary Key</summary>
		public virtual int ImageID
		{
			get;
			set;
		}

		/// <summary>Foreign Key: [tblImage_tblSeries_1]and[tblImage_tblSeries_1]</summary>
		public virtual int FKeySeriesID
		{
			get;
			set;
		}

		
		public virtual string ImageUID
		{
			get;
			set;
		}

		
		public virtual System.Nullable<int>  ImageCols
		{
			get;
			set;
		}

		
		public virtual System.Nullable<int>  ImageRows
		{
			get;
			set;
		}

		
		public virtual System.Nullable<int>  ImageKVP
		{
			get;
			set;
		}

		
		public virtual System.Nullable<int>  ImageDCD
		{
			get;
			set;
		}

		
		public virtual System.Nullable<int>  ImageExpTime
		{
			get;
			set;
		}

		
		public virtual System.Nullable<int>  ImageExp
		{
			get;
			set;
		}

		
		public virtual System.Nullable<int>  ImageXRay
		{
			get;
			set;
		}

		
		public virtual System.Nullable<double>  ImageLocation
		{
			get;
			set;
		}

		
		public virtual System.Nullable<int>  ImageST
		{
			get;
			set;
		}

		
		public virtual System.Nullable<int>  ImageNr
		{
			get;
			set;
		}

		
		public virtual bool Changed
		{
			get;
			set;
		}

		
		public virtual string ImageFilename
		{
			get;
			set;
		}

		
		public virtual System.Nullable<System.DateTime>  ImageDate
		{
			get;
			set;
		}

		
		public virtual System.Nullable<System.DateTime>  ImageTime
		{
			get;
			set;
		}

		
		public virtual string ImageOperatorName
		{
			get;
			set;
		}

		
		public virtual System.Nullable<int>  Status
		{
			get;
			set;
		}

		
		public virtual string XRayDose
		{
			get;
			set;
		}

		
		public virtual string ImageBodypart
		{
			get;
			set;
		}

		
		public virtual System.Nullable<bool>  Jpg
		{
			get;
			set;
		}

		/// <summary>
		/// Filled by NHibernate from FKeySeriesID when the image is loaded, and may be null because
		/// the mapping marks it nullable.
		/// </summary>
		public virtual TblSeries Series
		{
			get;
			set;
		}
	}

	public class TblImagesMap : ClassMap<TblImages>
	{
		public TblImagesMap()
		{
			Table(@"tblImages");
			// LazyLoad lets NHibernate hand out proxies for this class, which is why every
			// property is virtual.
			LazyLoad();

		
			// The key is assigned, not generated, so ImageID must be set before saving, and two
			// new images with the same value collide on save.
			Id(x => x.ImageID)
				.Length(10)
				.Column("ImageID")
                .CustomType("Int32")
				.Access.Property()
				.CustomSqlType("int")
				.Not.Nullable()
				.Precision(10)
				.GeneratedBy.Assigned();

			// This shares the FKeySeriesID column with the Series reference below: only this
			// scalar writes the column, the reference only reads it.
			Map(x => x.FKeySeriesID)
				.Column("FKeySeriesID")
                .CustomType("Int32")
            .Access.Property()
				.Generated.Never()
				.CustomSqlType("int")
				.Not.Nullable()
				.Precision(10);

			// ImageUID is required, holds at most 100 characters and is declared unique, so no two
			// images may share one.
			Map(x => x.ImageUID)
				.Column("ImageUID")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Not.Nullable()
				.Length(100)
				.Unique();

			Map(x => x.ImageCols)
				.Column("ImageCols")
                .CustomType("Int32")
            .Access.Property()
				.Generated.Never()
				.CustomSqlType("int")
				.Precision(10);

			Map(x => x.ImageRows)
				.Column("ImageRows")
                .CustomType("Int32")
            .Access.Property()
				.Generated.Never()
				.CustomSqlType("int")
				.Precision(10);

			Map(x => x.ImageKVP)
				.Column("ImageKVP")
                .CustomType("Int32")
            .Access.Property()
				.Generated.Never()
				.CustomSqlType("int")
				.Precision(10);

			Map(x => x.ImageDCD)
				.Column("ImageDCD")
                .CustomType("Int32")
            .Access.Property()
				.Generated.Never()
				.CustomSqlType("int")
				.Precision(10);

			Map(x => x.ImageExpTime)
				.Column("ImageExpTime")
                .CustomType("Int32")
            .Access.Property()
				.Generated.Never()
				.CustomSqlType("int")
				.Precision(10);

			Map(x => x.ImageExp)
				.Column("ImageExp")
                .CustomType("Int32")
            .Access.Property()
				.Generated.Never()
				.CustomSqlType("int")
				.Precision(10);

			Map(x => x.ImageXRay)
				.Column("ImageXRay")
                .CustomType("Int32")
            .Access.Property()
				.Generated.Never()
				.CustomSqlType("int")
				.Precision(10);

			// Precision 53 with SQL type float gives a double-precision column, which matches the
			// double? property.
			Map(x => x.ImageLocation)
				.Column("ImageLocation")
                .CustomType("Double")
            .Access.Property()
				.Generated.Never()
				.CustomSqlType("float")
				.Precision(53);

			Map(x => x.ImageST)
				.Column("ImageST")
                .CustomType("Int32")
            .Access.Property()
				.Generated.Never()
				.CustomSqlType("int")
				.Precision(10);

			Map(x => x.ImageNr)
				.Column("ImageNr")
                .CustomType("Int32")
            .Access.Property()
				.Generated.Never()
				.CustomSqlType("int")
				.Precision(10);

			Map(x => x.Changed)
				.Column("Changed")
                .CustomType("Boolean")
            .Access.Property()
				.Generated.Never()
				.Default("1")
				.CustomSqlType("bit")
				.Not.Nullable();

			Map(x => x.ImageFilename)
				.Column("ImageFilename")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(100);

			// ImageDate and ImageTime are both full datetime columns, and the map does not split
			// date from time, so each one holds a complete DateTime value.
			Map(x => x.ImageDate)
				.Column("ImageDate")
                .CustomType("DateTime")
            .Access.Property()
				.Generated.Never()
				.CustomSqlType("datetime");

			Map(x => x.ImageTime)
				.Column("ImageTime")
                .CustomType("DateTime")
            .Access.Property()
				.Generated.Never()
				.CustomSqlType("datetime");

			Map(x => x.ImageOperatorName)
				.Column("ImageOperatorName")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(50);

			Map(x => x.Status)
				.Column("Status")
                .CustomType("Int32")
            .Access.Property()
				.Generated.Never()
				.CustomSqlType("int")
				.Precision(10);

			// XRayDose is stored as text of up to 10 characters, not as a number, and its column
			// default is '0'.
			Map(x => x.XRayDose)
				.Column("XRayDose")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Default("0")
				.Length(10);

            Map(x => x.ImageBodypart)
				.Column("ImageBodypart")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(200);

			// The column is named jpg in lowercase while the property is Jpg; raw SQL uses the
			// column name, and HQL or LINQ use the property name.
			Map(x => x.Jpg)
				.Column("jpg")
                .CustomType("Boolean")
            .Access.Property()
				.Generated.Never()
				.CustomSqlType("bit");
			
			// As a result, assigning a different Series and saving does not move the image to that
			// series; FKeySeriesID must be changed for that. Not.LazyLoad fetches the series
			// together with the image instead of on first access.
			References(x => x.Series)
				.Column("FKeySeriesID")
                .Not.LazyLoad()
                .Nullable().Not.Insert().Not.Update();
		}
	}
}

namespace PARISMessage.Model.Abstract
{
	#region AUTOMATICALLY GENERATED CODE! DO NOT EDIT BELOW BY HAND!

	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;

	[Serializable]
	public abstract class EntityBaseAbstract : IEntityBase
	{
		#region IEntityBase Members

		public virtual byte[] RowVersion 
		{
		    get; set; 
		}

		public virtual UInt64 Version
		{
			get
			{
				return BitConverter.ToUInt64(RowVersion, 0);
			}

			set { }
		}



		///<summary>
		///EntityBase.GetDeepSignature
		///</summary>
		public virtual string GetDeepSignature()
		{
			string returnString = string.Empty;
			returnString += BitConverter.ToString(RowVersion).Replace("-", "");


			foreach(IEntityBase item in GetVersionedChildren())
			{
				if (item != null)
					returnString += item.GetDeepSignature();
			}
			return returnString;
		}


		///<summary>
		///Returns the ID of the entity, allowing for a list of entities 
		///can refresh themselves when entity children are saved.
		///</summary>
		public virtual object GetTheKey()
		{
			return null;
		}


		///<summary>
		///Uses Reflection to find any versioned children
		///which are entities
		///</summary>
		public virtual IList<IEntityBase> GetVersionedChildren()
		{
			IEnumerable<PropertyInfo> properties = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
						.Where(x => x.PropertyType.GetInterfaces().Contains(typeof(IEntityBase)));
			List<IEntityBase> returnList = new List<IEntityBase>();
			foreach(PropertyInfo prop in properties)
				returnList.Add((IEntityBase)prop.GetValue(this, null));

			return returnList;
		}
		#endregion
	}


	#endregion
}

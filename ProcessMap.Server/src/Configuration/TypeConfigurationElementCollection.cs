using System.Configuration;

namespace ProcessMap.Server.Configuration
{
	/// <summary>
	/// 	An instance of this class contains a collection of 
	/// 	<see cref="TypeConfigurationElement" /> objects
	/// </summary>
	public class TypeConfigurationElementCollection : ConfigurationElementCollection
	{
		/// <summary>
		/// 	Gets the type of the ConfigurationElementCollection.
		/// </summary>
		public override ConfigurationElementCollectionType CollectionType
		{
			// BasicMap lets the add, remove and clear elements named on the LinkPlugins property
			// edit the list.
			get { return ConfigurationElementCollectionType.BasicMap; }
		}

		/// <summary>
		/// 	Gets the name used to identify this collection of elements in the configuration file.
		/// </summary>
		protected override string ElementName
		{
			get { return "add"; }
		}

		/// <summary>
		/// 	When overridden in a derived class, creates a new 
		/// 	<see cref="T:System.Configuration.ConfigurationElement" />.
		/// </summary>
		/// <returns>
		/// 	A newly created <see cref="T:System.Configuration.ConfigurationElement" />.
		/// </returns>
		protected override ConfigurationElement CreateNewElement()
		{
			return new TypeConfigurationElement();
		}

		/// <summary>
		/// 	When overridden in a derived class, gets the element key for a specified configuration element.
		/// </summary>
		/// <returns>
		/// 	An <see cref="T:System.Object" /> that acts as the key for the specified <see cref="T:System.Configuration.ConfigurationElement" />.
		/// </returns>
		/// <param name="element">
		/// 	The <see cref="T:System.Configuration.ConfigurationElement" /> 
		/// 	to return the key for.
		/// </param>
		protected override object GetElementKey(ConfigurationElement element)
		{
			// A foreign element yields a null key; the collection needs a non-null key to store an
			// element.
			var typeElement = element as TypeConfigurationElement;
			if (typeElement == null)
			{
				return null;
			}
			// The type name is the key, so two entries with the same type string count as one
			// element.
			return typeElement.TypeName;
		}

		/// <summary>
		/// Gets the <see cref="TypeConfigurationElement"/> at the specified <paramref name="index"/>.
		/// </summary>
		public TypeConfigurationElement this[int index]
		{
			// Throws if the index is out of range; returns null only when the element is not a
			// TypeConfigurationElement.
			get { return BaseGet(index) as TypeConfigurationElement; }
		}
	}
}

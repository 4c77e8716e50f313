/*
 * Builds objects from a configured type name. The required "type" attribute, which also keys the
 * element inside TypeConfigurationElementCollection, is read by CreateInstance<T>. That method
 * first tries Type.GetType and then falls back to GetTypeFromName, which loads the named assembly
 * and searches its types. Every failure in the fallback is logged and turns into null, so
 * CreateInstance reports one "cannot find type" error.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using Beldavia.Reflection;
using System.Diagnostics.CodeAnalysis;
using log4net;

namespace ProcessMap.Server.Configuration
{
	/// <summary>
	/// 	An instance of this class is used to create objects that usually derive from the base class TypeConfigurationElement.
	/// </summary>
	public class TypeConfigurationElement : ConfigurationElement
	{
		#region logger

		private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(TypeConfigurationElement));

		#endregion

		/// <summary>
		/// Gets the Type of the TypeConfigurationElement
		/// </summary>
		[ConfigurationProperty("type", IsRequired = true, IsKey = true)]
		public string TypeName
		{
			get { return (String)this["type"]; }
			set { this["type"] = value; }
		}

		/// <summary>Initializes a new instance of the <see cref="TypeConfigurationElement"/> class.</summary>
		public TypeConfigurationElement()
		{

		}

		/// <summary>Initializes a new instance of the <see cref="TypeConfigurationElement"/> class.</summary>
		public TypeConfigurationElement(string typeName)
		{
			this.TypeName = typeName;
		}

		/// <summary>
		/// Creates an instancae of the supplied type
		/// </summary>
		public T CreateInstance<T>() where T : class
		{
			// Type.GetType searches only the calling and core assemblies unless the name carries
			// an assembly part, so plain names of types in other assemblies go to the fallback.
			Type type = Type.GetType(this.TypeName);
            if(type == null)
            {
                type = GetTypeFromName();
                if(type == null)
                {
                    throw new ApplicationException(String.Format("Error in configuration. Cannot find type named {0}", this.TypeName));
                }

            }
			
			// Activator.CreateInstance needs a public parameterless constructor. The "as T" cast
			// gives null for a type that is not a T, and that is reported as an
			// ApplicationException.
			T result = Activator.CreateInstance(type) as T;
			if (result == null)
			{
                throw new ApplicationException(String.Format("The type {0} is not a {1}. Cannot create instance.", this.TypeName, typeof(T).FullName));
			}
			return result;
		}

        private Type GetTypeFromName()
        {
            // The name is split at the first comma: "Foo.Bar, MyAsm" gives type "Foo.Bar" and
            // assembly " MyAsm". A missing comma (-1) or a leading comma (0) cannot be split.
            var typeIndex = this.TypeName.IndexOf(",");
            if (typeIndex <= 0)
            {
                Log.DebugFormat("Type and assembly name could not be resolved from argument {0}.", this.TypeName);
                return null;
            }

            string typeName = this.TypeName.Substring(0, typeIndex);
            Log.DebugFormat("Type name is {0}.", typeName);
            string assemblyName = this.TypeName.Substring(typeIndex + 1);
            Log.DebugFormat("Assembly name is {0}.", assemblyName);

            Assembly assembly;
            try
            {
                assembly = Assembly.Load(assemblyName);
            }
            catch(Exception ex)
            {
                Log.Error(string.Format("Assembly with name {0} could not be loaded.", assemblyName), ex);
                return null;
            }
            Type[] types;
            try
            {
                types = ReflectionUtil.GetTypes(assembly);
                // Aggregate throws on an empty sequence, so an assembly with no types also ends in
                // the catch and returns null.
                Log.DebugFormat("Types in assembly are: {0}", types.Select(x => x.Name).Aggregate((x,y) => x + ", " + y));
            }
            catch(Exception ex)
            {
                Log.Error(string.Format("Types from assembly {0} could not be resolved.", assembly.FullName), ex);
                return null;
            }
            // The type is matched against the full name, namespace included, not against the short
            // Name that is logged above.
            var type = types.SingleOrDefault(x => x.FullName == typeName);
            if(type == null)
            {
                Log.Error(string.Format("Type with name {0} could not be found in assembly {1}.", typeName, assembly.FullName));
                return null;
            }
            return type;
        }
	}
}

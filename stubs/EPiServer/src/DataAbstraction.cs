// Stand-in for the EPiServer CMS: languages, page types and the property types they define.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EPiServer.Core;

namespace EPiServer.DataAbstraction
{
    public class LanguageBranch
    {
        public string LanguageID { get; set; }
        public string Name { get; set; }
        public CultureInfo Culture { get; set; }
    }

    public interface ILanguageBranchRepository
    {
        IList<LanguageBranch> ListEnabled();
    }

    /// <summary>The site's languages, as DataFactory.Languages holds them.</summary>
    public class LanguageBranchRepository : ILanguageBranchRepository
    {
        public IList<LanguageBranch> ListEnabled()
        {
            return DataFactory.Instance.Languages.ToList();
        }
    }

    public class PageType
    {
        public PageType()
        {
            PropertyDefinitions = new List<PropertyDefinition>();
        }

        public int ID { get; set; }
        public string Name { get; set; }

        /// <summary>The page template (.aspx) that shows pages of this type.</summary>
        public string FileName { get; set; }

        public List<PropertyDefinition> PropertyDefinitions { get; private set; }
    }

    public class PageTypeRepository
    {
        public IEnumerable<PageType> List()
        {
            return DataFactory.Instance.PageTypes.ToList();
        }
    }

    public class PropertyDefinition
    {
        public string Name { get; set; }
        public PropertyDefinitionType Type { get; set; }
    }

    /// <summary>A property type known to the site: a built-in one, or a PropertyData class that a page type uses.</summary>
    public class PageDefinitionType
    {
        protected static readonly List<PropertyDefinitionType> Registered = new List<PropertyDefinitionType>();

        /// <summary>"String", "LongString", "Number", or the full name of the .NET type.</summary>
        public string Name { get; protected set; }
        public string TypeName { get; protected set; }
        public string AssemblyName { get; protected set; }

        /// <summary>The registered type of that class, or null when no page type uses it.</summary>
        public static PageDefinitionType Load(string typeName, string assemblyName)
        {
            lock (Registered)
                return Registered.FirstOrDefault(t => t.TypeName == typeName && string.Equals(t.AssemblyName, assemblyName, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class PropertyDefinitionType : PageDefinitionType
    {
        private Type _type;

        /// <summary>The type named "String", "LongString", "Number" or "Namespace.Class, Assembly", registered on first use.</summary>
        public static PropertyDefinitionType For(string typeString)
        {
            Type type = typeString == "String" ? typeof(PropertyString) : typeString == "LongString" ? typeof(PropertyLongString)
                : typeString == "Number" ? typeof(PropertyNumber) : Type.GetType(typeString, true);
            lock (Registered)
            {
                PropertyDefinitionType known = Registered.FirstOrDefault(t => t._type == type);
                if (known == null)
                {
                    known = new PropertyDefinitionType
                    {
                        _type = type, TypeName = type.FullName, AssemblyName = type.Assembly.GetName().Name,
                        Name = type.Assembly == typeof(PropertyData).Assembly ? typeString : type.FullName
                    };
                    Registered.Add(known);
                }
                return known;
            }
        }

        public PropertyData CreateProperty(string name)
        {
            PropertyData property = (PropertyData)Activator.CreateInstance(_type);
            property.Name = name;
            return property;
        }
    }
}

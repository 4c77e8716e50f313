using System.Collections.Generic;
using Beldavia.Xml;

namespace Beldavia.License
{
    /// <summary>
    /// What a licence states. <see cref="LicenseRuntime"/> never returns one (see there).
    /// </summary>
    public class LicenseData
    {
        public LicenseData()
        {
            MetaData = new List<XMLSerializableDictionaryItem>();
            Restrictions = new List<Restriction>();
        }

        public string Name { get; set; }
        public string LicenseId { get; set; }
        public bool IsDemoLicense { get; set; }
        public bool IsDeveloperLicense { get; set; }
        public List<XMLSerializableDictionaryItem> MetaData { get; private set; }
        public List<Restriction> Restrictions { get; private set; }
    }

    /// <summary>
    /// A limit that a licence sets, shown by its type name and description.
    /// </summary>
    public abstract class Restriction
    {
        public abstract string Description { get; }
    }

    /// <summary>
    /// Thrown when no valid licence is found.
    /// </summary>
    public class LicenseException : BaseException
    {
        public LicenseException(string message) : base(message)
        {
        }
    }
}

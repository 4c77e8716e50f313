namespace Beldavia.Xml
{
    /// <summary>
    /// One key/value pair in XML form.
    /// </summary>
    public class XMLSerializableDictionaryItem
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}

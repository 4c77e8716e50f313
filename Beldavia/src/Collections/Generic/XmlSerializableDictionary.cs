/*
 * Lets XmlSerializer write and read a generic dictionary by implementing IXmlSerializable by hand.
 * WriteXml emits one item element per entry, holding key and value under fixed root names. ReadXml
 * walks the same shape back and adds each pair.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Beldavia.Collections.Generic
{
    /// <summary>
    /// A dictionary that XmlSerializer (and so SOAP) can write and read, as a list of
    /// &lt;item&gt;&lt;key&gt;...&lt;/key&gt;&lt;value&gt;...&lt;/value&gt;&lt;/item&gt; elements.
    /// </summary>
    [XmlRoot("dictionary")]
    public class XmlSerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var keySerializer = new XmlSerializer(typeof(TKey), new XmlRootAttribute("key"));
            var valueSerializer = new XmlSerializer(typeof(TValue), new XmlRootAttribute("value"));
            // Checked before ReadStartElement consumes the wrapper, because an empty wrapper has
            // no end tag to read past.
            bool empty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (empty)
            {
                return;
            }
            reader.MoveToContent();
            // Each pass consumes one whole item; the loop stops at the wrapper's end tag.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");
                reader.MoveToContent();
                var key = (TKey)keySerializer.Deserialize(reader);
                reader.MoveToContent();
                var value = (TValue)valueSerializer.Deserialize(reader);
                reader.MoveToContent();
                reader.ReadEndElement();
                reader.MoveToContent();
                // Dictionary.Add throws on a repeated key, so XML with a duplicate key fails the
                // read.
                Add(key, value);
            }
            // Consumes the wrapper's end tag, leaving the reader after the dictionary for its
            // caller.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            var keySerializer = new XmlSerializer(typeof(TKey), new XmlRootAttribute("key"));
            var valueSerializer = new XmlSerializer(typeof(TValue), new XmlRootAttribute("value"));
            var noNamespaces = new XmlSerializerNamespaces();
            // The empty prefix mapping keeps xsi and xsd declarations off every key and value
            // element.
            noNamespaces.Add(string.Empty, string.Empty);
            // The wrapper element itself is written by the caller, not here.
            foreach (KeyValuePair<TKey, TValue> pair in this)
            {
                writer.WriteStartElement("item");
                keySerializer.Serialize(writer, pair.Key, noNamespaces);
                valueSerializer.Serialize(writer, pair.Value, noNamespaces);
                writer.WriteEndElement();
            }
        }
    }
}

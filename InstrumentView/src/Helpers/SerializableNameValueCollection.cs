using System;
using System.Collections.Specialized;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace InstrumentView.Helpers
{
	/// <summary>
	/// This class serializes and deserializes a NameValueCollection as XML,
	/// so the calling method can always serialize the collection in the same manner.
	/// </summary>
	[Serializable]
	public sealed class SerializableNameValueCollection : NameValueCollection, IXmlSerializable
	{
		public SerializableNameValueCollection() { }

		XmlSchema IXmlSerializable.GetSchema() { return null; }

		/// <summary>
		/// Generates a collection instance from an XML stream
		/// </summary>
		/// <param name="reader"></param>
		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			try
			{
				// The format read here is what WriteXml produces: elements of the form
				// <NameValue><Name>k</Name><Value>v</Value></NameValue>.
				if (reader.IsEmptyElement)
				{
					reader.Read();
					return;
				}
				reader.Read();
				while (reader.Name == "NameValue")
				{
					// The reads step over start tags, element content and end tags, so they
					// assume no whitespace nodes.
					reader.Read();

					var key = reader.ReadElementContentAsString();
					var value = reader.ReadElementContentAsString();
					reader.Read();
					Add(key, value);
				}
				// Moves past the wrapper end element; a read error leaves the pairs added so far.
				reader.Read();
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Writes the collection into an XML format
		/// </summary>
		/// <param name="writer"></param>
		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			try
			{
				foreach (string key in Keys)
				{
					writer.WriteStartElement("NameValue");
					writer.WriteElementString("Name", key.ToString());
					// For a key with several values, the indexer gives them comma-joined, so they
					// are read back as one value.
					writer.WriteElementString("Value", this[key]);
					writer.WriteEndElement();
				}
			}
			catch (Exception ex)
			{
			}
		}
	}
}

using System.Xml;
using System.Xml.Serialization;
using System.IO;


namespace Branevik.PhotoManager.Classes.Utilities
{
	/// <summary>
	/// Handle serialization of a generic object to and from XML.
	/// </summary>
	public class Serialization<X>
	{
		/// <summary>
		/// Write an object to the file as XML.
		/// </summary>
		public void SerializeToXML (string inFilePath, X inObject)
		{
			XmlSerializer o_Serializer = new XmlSerializer(typeof(X));

			// The StreamWriter overwrites any existing file at the path.
			using (TextWriter o_Writer = new StreamWriter(inFilePath))
			{
				o_Serializer.Serialize(o_Writer, inObject);
			}
		}

		/// <summary>
		/// Deserialize an object from the file as XML.
		/// </summary>
		public void DeserializeFromXML (string inFilePath, ref X inObject)
		{
			XmlSerializer o_Serializer = new XmlSerializer(typeof(X));

			XmlReaderSettings o_Settings = new XmlReaderSettings();
			// A document that contains a DTD throws instead of being read. With a null resolver,
			// no external resources are fetched.
			o_Settings.DtdProcessing = DtdProcessing.Prohibit;
			o_Settings.XmlResolver = null;

			using (TextReader o_Reader = new StreamReader(inFilePath))
			using (XmlReader o_XmlReader = XmlReader.Create(o_Reader, o_Settings))
			{
				// The caller's reference is replaced with a new object, not filled in.
				inObject = (X)o_Serializer.Deserialize(o_XmlReader);
			}
		}
	}
}

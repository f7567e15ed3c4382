using System.Xml;

namespace ViStartSkinManager
{
	/// <summary>
	/// Reads a skin's info.xml: author, description and the names of the skins that fill its
	/// resources and rollover images. An element that is absent reads as "".
	/// </summary>
	public class InfoReader
	{
		private string _author;
		private string _description;
		private string _resourcesBase;
		private string _rolloverBase;

		public string Author
		{
			get { return _author; }
		}

		public string Description
		{
			get { return _description; }
		}

		public string ResourcesBase
		{
			get { return _resourcesBase; }
		}

		public string RolloverBase
		{
			get { return _rolloverBase; }
		}

		public InfoReader(string file)
		{
			XmlDocument document = new XmlDocument();
			document.Load(file);
			_author = ReadElement(document, "author");
			_description = ReadElement(document, "description");
			_resourcesBase = ReadElement(document, "resourcesbase");
			_rolloverBase = ReadElement(document, "rolloverbase");
		}

		private static string ReadElement(XmlDocument document, string name)
		{
			XmlNode node = document.SelectSingleNode("/info/" + name);
			if (node == null)
			{
				return "";
			}
			return node.InnerText;
		}
	}
}

// Stand-in for the configuration classes of the ScintillaNET editor control: the languages of an
// XML configuration embedded in an assembly, each with its name and its keywords.
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace Scintilla.Configuration
{
	[XmlRoot("Scintilla")]
	public class Scintilla
	{
		[XmlElement("Language")]
		public Language[] Languages;
	}

	public class Language
	{
		[XmlAttribute("name")]
		public string Name;

		/// <summary>
		/// The keywords, separated by white space.
		/// </summary>
		[XmlElement("Keywords")]
		public string Keywords;
	}

	public class ConfigurationUtility
	{
		private Assembly oAssembly;

		public ConfigurationUtility(Assembly assembly)
		{
			oAssembly = assembly;
		}

		/// <summary>
		/// Reads the assembly's embedded resource whose name ends with fileName into an object of
		/// the given type.
		/// </summary>
		public object LoadConfiguration(Type configurationType, string fileName)
		{
			foreach (string strName in oAssembly.GetManifestResourceNames())
			{
				if (!strName.EndsWith(fileName, StringComparison.OrdinalIgnoreCase))
					continue;
				using (Stream oStream = oAssembly.GetManifestResourceStream(strName))
					return new XmlSerializer(configurationType).Deserialize(oStream);
			}
			throw new FileNotFoundException("No embedded configuration named " + fileName, fileName);
		}
	}
}

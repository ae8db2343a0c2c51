// Stand-in for the SmartLocalization plug-in: the game's strings from Language.resx beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SmartLocalization
{
	public class LanguageManager
	{
		public static LanguageManager Instance = new LanguageManager();
		private Dictionary<string, string> texts = XElement.Load(Path.Combine(AppContext.BaseDirectory, "Language.resx")).Elements("data").ToDictionary(d => (string)d.Attribute("name"), d => (string)d.Element("value"));

		public string GetTextValue(string key)
		{
			return texts.GetValueOrDefault(key);
		}
	}
}

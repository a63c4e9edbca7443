// Stand-in for the SmartLocalization asset: the texts of the language file under
// Resources/Localization/, as <data name="KEY"><value>TEXT</value></data> entries.
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager
	{
		static LanguageManager instance;
		Dictionary<string, string> texts = new Dictionary<string, string>();

		public static LanguageManager Instance {
			get {
				if (instance == null) {
					instance = new LanguageManager();
					XmlDocument language = new XmlDocument();
					// English only; the asset loads the chosen language.
					language.LoadXml(Resources.Load<TextAsset>("Localization/Language.en").text);
					foreach (XmlElement data in language.GetElementsByTagName("data"))
						instance.texts[data.GetAttribute("name")] = data["value"].InnerText;
				}
				return instance;
			}
		}

		public string GetTextValue(string key)
		{
			string text;
			return texts.TryGetValue(key, out text) ? text : null;
		}
	}
}

/*
 * Holds the catalogue in static lists that every script shares. CreateStorage parses the XML,
 * copies each element's attributes onto the public fields of the same name and sorts the records
 * by OrderID. SaveStorage writes the lists back as child elements of a root named
 * Globals.XML_database, in the cache folder.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

/// <summary>
/// The app's storage (Globals.XML_database): an element per record, its attributes named as the
/// record's fields, and the favourite app IDs.
/// </summary>
public class gStorage : MonoBehaviour {

	public static List<H2DCategory> Categories = new List<H2DCategory>();
	public static List<H2DApp> Apps = new List<H2DApp>();
	public static List<int> Favorites = new List<int>();

	// Reads the saved copy in the cache, else the shipped one.
	public void CreateStorage(bool debug)
	{
		XmlDocument xml = new XmlDocument();
		xml.LoadXml (mTools.GetXML (Globals.XML_database));
		Categories = Read<H2DCategory> (xml, "category");
		Apps = Read<H2DApp> (xml, "app");
		// List.Sort is not stable, so records with equal OrderID can come out in any order.
		Categories.Sort ((a, b) => a.OrderID.CompareTo (b.OrderID));
		Apps.Sort ((a, b) => a.OrderID.CompareTo (b.OrderID));
		// Favorites is cleared before it is refilled, since the list is shared; Categories and
		// Apps are replaced with new lists instead.
		Favorites.Clear ();
		foreach (XmlElement node in xml.DocumentElement.SelectNodes ("favorite"))
			Favorites.Add (int.Parse (node.GetAttribute ("ID")));
	}

	public static void SaveStorage(bool debug)
	{
		XmlDocument xml = new XmlDocument();
		xml.AppendChild (xml.CreateElement (Globals.XML_database));
		foreach (H2DCategory category in Categories)
			Write (xml, "category", category);
		foreach (H2DApp app in Apps)
			Write (xml, "app", app);
		foreach (int id in Favorites)
			Add (xml, "favorite").SetAttribute ("ID", id.ToString ());
		xml.Save (Application.temporaryCachePath + "/" + Globals.XML_database + ".xml");
	}

	static List<T> Read<T>(XmlDocument xml, string name) where T : new()
	{
		List<T> records = new List<T>();
		foreach (XmlElement node in xml.DocumentElement.SelectNodes (name)) {
			T record = new T();
			foreach (XmlAttribute attribute in node.Attributes) {
				// An attribute with no matching public field makes GetField return null, and
				// SetValue then throws; Convert.ChangeType turns "3" into 3 for an int field and
				// throws FormatException on "x".
				FieldInfo field = typeof(T).GetField (attribute.Name);
				field.SetValue (record, Convert.ChangeType (attribute.Value, field.FieldType));
			}
			records.Add (record);
		}
		return records;
	}

	static void Write(XmlDocument xml, string name, object record)
	{
		XmlElement node = Add (xml, name);
		foreach (FieldInfo field in record.GetType ().GetFields ()) {
			object value = field.GetValue (record);
			// Null fields and arrays are left out, so when the file is read back those fields keep
			// the defaults that new T() gives them.
			if (value != null && !field.FieldType.IsArray)
				node.SetAttribute (field.Name, value.ToString ());
		}
	}

	static XmlElement Add(XmlDocument xml, string name)
	{
		// Elements go under the root, so the root must exist first, as SaveStorage makes sure
		// before any Write.
		return (XmlElement) xml.DocumentElement.AppendChild (xml.CreateElement (name));
	}
}

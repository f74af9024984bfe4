/*
 * Texts is the list root that holds each Text row from repeated Text elements.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class Texts : IDataList<Text, int>
{
	[XmlElement("Text")]
	public System.Collections.Generic.List<Text> DataList { get; set; }
}

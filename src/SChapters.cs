/*
 * SChapters is the list root that holds each SChapter row from repeated SChapter elements.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class SChapters : IDataList<SChapter, int>
{
	[XmlElement("SChapter")]
	public System.Collections.Generic.List<SChapter> DataList { get; set; }
}

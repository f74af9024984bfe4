/*
 * HChapters is the list root that holds each HChapter row from repeated HChapter elements.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class HChapters : IDataList<HChapter, int>
{
	[XmlElement("HChapter")]
	public System.Collections.Generic.List<HChapter> DataList { get; set; }
}

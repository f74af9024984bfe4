/*
 * SMatch is a Match that also carries a chapter_id attribute.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class SMatch : Match
{
	[XmlAttribute]
	public int chapter_id { get; set; }
}

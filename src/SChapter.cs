/*
 * SChapter adds a loop time, a type, a start and end time and an explanation to Chapter.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class SChapter : Chapter
{
	[XmlAttribute]
	public int chapter_loop_intime { get; set; }
	
	[XmlAttribute]
	public eSPECIALCHAPTER chapter_type { get; set; }
	
	[XmlAttribute]
	public int chapter_start_time { get; set; }
	
	[XmlAttribute]
	public int chapter_end_time { get; set; }
	
	[XmlAttribute]
	public string chapter_explanation { get; set; }

	/// <summary>
	/// True when either chapter_start_time or chapter_end_time is nonzero; both 0 gives false.
	/// </summary>
	public bool IsGuerrilla { get { return this.chapter_start_time != 0 || this.chapter_end_time != 0; } }
}

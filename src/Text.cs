/*
 * Text is one XML row of localized strings: an id held as a Symbol and one content field per
 * language. Each content setter turns the two-character sequence backslash-n into a real line
 * break, so XML data can carry multi-line text in one attribute. Key is derived from the id
 * Symbol's hash, giving an int lookup key built from the id string.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class Text : IData<int>
{
	[XmlAttribute]
	public string Text_ID {
	    get { return Text_ID_Symbol.GetStrSafe(); }
	    set { Text_ID_Symbol = new Symbol(value); }
	}

	/// <summary>
	/// Set only through Text_ID's setter; Key reads it.
	/// </summary>
	[XmlIgnore] public Symbol Text_ID_Symbol { get; private set; }

	private string m_Text_Content;
	[XmlAttribute]
	public string Text_Content {
		get { return m_Text_Content; }
		// Replaces the literal backslash-n text with a newline as the value is stored; the value
		// must be non-null since Replace is called on it. The other languages below follow the
		// same rule.
		set { m_Text_Content = value.Replace ("\\n", "\n"); }
	}
	
	private string m_Text_Content_en;
	[XmlAttribute]
	public string Text_Content_en {
		get { return m_Text_Content_en; }
		set { m_Text_Content_en = value.Replace ("\\n", "\n"); }
	}
	
	private string m_Text_Content_fr;
	[XmlAttribute]
	public string Text_Content_fr {
		get { return m_Text_Content_fr; }
		set { m_Text_Content_fr = value.Replace ("\\n", "\n"); }
	}
	
	private string m_Text_Content_de;
	[XmlAttribute]
	public string Text_Content_de {
		get { return m_Text_Content_de; }
		set { m_Text_Content_de = value.Replace ("\\n", "\n"); }
	}
	
	private string m_Text_Content_ja;
	[XmlAttribute]
	public string Text_Content_ja {
		get { return m_Text_Content_ja; }
		set { m_Text_Content_ja = value.Replace ("\\n", "\n"); }
	}
	
	private string m_Text_Content_zh_CN;
	[XmlAttribute]
	public string Text_Content_zh_CN {
		get { return m_Text_Content_zh_CN; }
		set { m_Text_Content_zh_CN = value.Replace ("\\n", "\n"); }
	}
	
	private string m_Text_Content_zh_TW;
	[XmlAttribute]
	public string Text_Content_zh_TW {
		get { return m_Text_Content_zh_TW; }
		set { m_Text_Content_zh_TW = value.Replace ("\\n", "\n"); }
	}
	
	/// <summary>
	/// Computed from the id Symbol through GetHashCodeSafe on each read instead of being stored, so
	/// it follows Text_ID whenever that is reassigned.
	/// </summary>
	public int Key {
		get { return Text_ID_Symbol.GetHashCodeSafe(); }
	}
}

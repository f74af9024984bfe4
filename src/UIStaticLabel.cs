using UnityEngine;

/// <summary>
/// Label whose text comes from an id tag such as "&lt;@ui_ch_button_confirm&gt;"
/// (UIUtil.ConvertToTextFromIdTag). The tag is kept, so a language change (OnLocalize) shows the text
/// again in the new language.
/// </summary>
public class UIStaticLabel : UILabel
{
	string m_IdTag;

	public void SetIdTag(string idTag)
	{
		m_IdTag = idTag;
		text = UIUtil.ConvertToTextFromIdTag(m_IdTag);
	}

	void OnLocalize()
	{
		if (m_IdTag != null)
		{
			text = UIUtil.ConvertToTextFromIdTag(m_IdTag);
		}
	}
}

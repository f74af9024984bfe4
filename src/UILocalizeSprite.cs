using UnityEngine;

/// <summary>
/// Sprite whose name is localized: spriteName takes the bare name (e.g. "Main3_title1") and shows the
/// current language's sprite (UIUtil.ConvertToLocalizeSpriteName, e.g. "en_Main3_title1"). A language
/// change (OnLocalize) switches to the new language's sprite.
/// </summary>
public class UILocalizeSprite : UISprite
{
	string mLocalizeName;

	public new string spriteName
	{
		get { return mLocalizeName; }
		set
		{
			mLocalizeName = value;
			base.spriteName = UIUtil.ConvertToLocalizeSpriteName(value);
		}
	}

	/// <summary>
	/// The name set in the prefab is a bare name too.
	/// </summary>
	protected override void OnStart()
	{
		base.OnStart();
		if (mLocalizeName == null && !string.IsNullOrEmpty(base.spriteName))
		{
			spriteName = base.spriteName;
		}
	}

	void OnLocalize()
	{
		if (mLocalizeName != null)
		{
			spriteName = mLocalizeName;
		}
	}
}

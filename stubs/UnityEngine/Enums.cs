// Stand-in for Unity's engine API (UnityEngine enums that the game uses, with Unity 4's values); not Unity.

namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }

	public enum RuntimePlatform { Android = 11, LinuxPlayer = 13 }

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public enum TextAnchor { UpperLeft = 0, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum TextAlignment { Left = 0, Center = 1 }

	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

	public enum HideFlags { DontSave = 4 }

	public enum ThreadPriority { BelowNormal = 1, High = 4 }

	// Unity 4's list, with its spelling "Hugarian".
	public enum SystemLanguage
	{
		Afrikaans = 0, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}
}

/*
 * Counter entry: base setup keeps only value1, and the label shows the localized "log_text_cou"
 * text.
 */
using UnityEngine;

public class LOG_Counter : Log_Base
{
	public override void SetBattleLog(User player, eBATTLELOG _type, int value1 = 0, int value2 = 0, int value3 = 0)
	{
		base.SetBattleLog(player, _type, value1);
        m_Label.text = SingletonBehaviour<DBManager>.Instance.GetText("log_text_cou");
	}
}

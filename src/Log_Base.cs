/*
 * Common setup for battle log entries: SetBattleLog stores the owner and values, finds the
 * LabelLog child and tints it by side, so subclasses must call it before writing m_Label.
 */
using UnityEngine;

public class Log_Base : MonoBehaviour
{
	public User	m_player;
	public eBATTLELOG m_Type;
    public int m_Value1;
    public int m_Value2;
    public int m_Value3;

	protected UILabel m_Label;
	/// <summary>
	/// Stays true until BattleLogManager slides the entry into its end position.
	/// </summary>
	public bool m_Move = true;

	public virtual void SetBattleLog(User player, eBATTLELOG _type, int value1 = 0, int value2 = 0, int value3 = 0)
	{
		m_player = player;
		m_Label = base.transform.Find("LabelLog").GetComponent<UILabel>();
        m_Label.color = GetPlayerColor(player);

        m_Value1 = value1;
        m_Value2 = value2;
        m_Value3 = value3;
    }

    private Color GetPlayerColor(User player)
    {
        if (player is Player)
            return new Color(94f / 255f, 159f / 255f, 254f / 255f);
        else
            return new Color(254f / 255f, 77f / 255f, 0f / 255f);
    }
}

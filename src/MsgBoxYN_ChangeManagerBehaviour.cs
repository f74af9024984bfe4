/*
 * Confirmation box for changing or unselecting a manager. Open stores the big icon sprite name for
 * the position and opens the base box with change or unselect text ids. Render applies the stored
 * sprite after the base render.
 */
using CustomLog;
using UnityEngine;

public class MsgBoxYN_ChangeManagerBehaviour : MsgBoxYNBehaviour
{
	public UISprite m_TopIcon;

	/// <summary>
	/// Protected so subclasses can set the icon themselves before opening.
	/// </summary>
	protected string m_TopIconSprName = string.Empty;
	
	public virtual void Open(System.Action onClickYesBtnFunc, eChPosition pos)
	{
		Open (onClickYesBtnFunc, pos, false);
	}

	public void Open(System.Action onClickYesBtnFunc, eChPosition pos, bool bUnselect)
	{
		m_TopIconSprName = Singleton<ResourceManager>.Instance.GetManagerBigIconSprName(pos);

		if (bUnselect == false)
		{
			base.Open(onClickYesBtnFunc, 
				title_id: "ui_n_sc_change",
				desc_id: "ui_n_info_select",
				y_text_id: "ui_n_sc_change");
		}
		else
		{
			base.Open (onClickYesBtnFunc, 
				title_id: "ui_n_sc_unselect",
				desc_id: "ui_n_info_unselect",
				y_text_id: "ui_n_sc_unselect");
		}
	}

	protected override void Render()
	{
		base.Render();

		m_TopIcon.spriteName = m_TopIconSprName;
	}
}

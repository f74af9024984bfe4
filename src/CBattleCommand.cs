/*
 * Animated battle command button. SetEnable fills the label from DBManager text, toggles the
 * enabled or disabled look, and sets or clears the message function. ShowCommand slides the button
 * from StartPos to BouncePos, and MoveGoalPos chains on to GoalPos. HideCommand slides it back
 * from GoalPos to StartPos. Each move is paired with an alpha tween.
 */
using UnityEngine;
using static Util;

public class CBattleCommand : MonoBehaviour 
{
    private Transform m_transform = null;
    private Transform m_transCommandBtn = null;

    public Vector3 StartPos;
    public Vector3 GoalPos;
    public Vector3 BouncePos;
    
    public TweenPosition TwPos;
    public TweenAlpha TwAlpha;

    public CDelaySpriteAnimation m_DelaySprAnim;
		
	void Awake() 
	{
        m_transform = transform;
        m_transCommandBtn = m_transform.Find("BattleCommandBtn");
    }
	
    public void SetEnable(bool bEnable, string LabelName, string FuncName)
    {
        m_transCommandBtn.Find("Enable").gameObject.SetActive(bEnable);
        m_transCommandBtn.Find("Disable").gameObject.SetActive(!bEnable);

        m_transCommandBtn.Find("LabelName").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(LabelName);

        // When disabled, the function name is emptied so the button names no handler.
        if (bEnable)
            m_transCommandBtn.GetComponent<UIButtonMessage>().functionName = FuncName;
        else
            m_transCommandBtn.GetComponent<UIButtonMessage>().functionName = string.Empty;

        m_DelaySprAnim.Initialize();
    }

    public void ShowCommand()
    {
        TwPos.enabled = true;
        TwPos.from = StartPos;
        TwPos.to = BouncePos;
        TwPos.onFinished = MoveGoalPos;
        TwPos.Reset();

        TwAlpha.Play(true);
        TwAlpha.Reset();
    }

    public void MoveGoalPos(UITweener tween)
    {
        // Positions are read from the CBattleCommand on the tween's object, but the move is
        // applied to this instance's TwPos.
        CBattleCommand CommndInfo = tween.GetComponent<CBattleCommand>();

        tween.enabled = true;
        TwPos.from = CommndInfo.BouncePos;
        TwPos.to = CommndInfo.GoalPos;
        // Clearing onFinished stops the chain after the second leg.
        TwPos.onFinished = null;
        TwPos.Reset();
    }

    public void HideCommand(UITweener.OnFinished EndHideCommand = null)
    {
        // If the tween's object is inactive, nothing plays and EndHideCommand is never called.
        if (!TwPos.gameObject.activeSelf)
        {
            return;
        }

        TwPos.enabled = true;
        TwPos.from = GoalPos;
        TwPos.to = StartPos;
        TwPos.onFinished = EndHideCommand;
        TwPos.Reset();

        TwAlpha.Play(false);
        TwAlpha.Reset();
    }

    public void SetEnableSkillSpirits(bool bEnable, Skill ActiveSkillData, BattleCard SkillCard)
    {
        Transform SkillSpirits = m_transform.Find("SkillSpirits");
        SkillSpirits.gameObject.SetActive(bEnable);

        if (!bEnable) return;

        Transform TransSpirits = SkillSpirits.Find("Spirits");
        // Spirits Spr0 to Spr(max level - 1) are shown: with max level 3 and five children, Spr0
        // to Spr2. Children are looked up by name from Spr0 up to childCount - 1.
        int nMaxLevel = ActiveSkillData.Sk_Max_Level;
        
        for (int i = 0; i < TransSpirits.childCount; i++)
        {
            GameObject GOSpirit = TransSpirits.Find(string.Format("Spr{0}", i)).gameObject;
            bool bActive = (i <= nMaxLevel - 1) ? true : false;
            GOSpirit.SetActive(bActive);
            if (bActive)
                GOSpirit.GetComponent<CSwitchOnOff2>().enabled = true;
        }
    }
}

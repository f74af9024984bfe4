/*
 * Fills the top user panel from PlayerAssetManager: nickname, gold and cash on Awake, and rank,
 * LP, stamina and their bars in SetUserInfo. Awake caches the transform and the back and home
 * button handlers, which SetBackButton and SetHomeButton later retarget. Children are found by
 * name, so the object must contain LabelName, ProgressBarLP, Buttons/BackButton and the other
 * named children.
 */
using UnityEngine;

public class TopUserInfo : MonoBehaviour
{
    //Cached Transform
    protected Transform m_transform = null;
    protected float m_fProgressBarFullSize;

    protected UIButtonMessage BackButton = null;
    protected UIButtonMessage HomeButton = null;

    protected virtual void Awake()
    {
        m_transform = transform;

        BackButton	= m_transform.Find ("Buttons").Find ("BackButton").GetComponent<UIButtonMessage>();
        HomeButton	= m_transform.Find ("Buttons").Find ("HomeButton").GetComponent<UIButtonMessage>();

        // The LP slider starts full, and the foreground's x scale at that moment is kept as the
        // bar's full size.
        if (m_transform.Find("ProgressBarLP").GetComponent<UISlider>() != null)
        {
            m_transform.Find("ProgressBarLP").GetComponent<UISlider>().sliderValue = 1.0f;
        }
        m_fProgressBarFullSize = m_transform.Find("ProgressBarLP").Find("Foreground").localScale.x;

        // Awake fills only the name and currency labels; rank, LP and stamina come from
        // SetUserInfo.
        SetUserHaveInfo();
    }

    public virtual void SetBackButton(GameObject Target, string FuncName)
    {
        // A null target or empty function name leaves that part of the handler as it was, so
        // either can be changed alone.
        if (Target != null)
        {
            BackButton.target	= Target;
        }
        if (!string.IsNullOrEmpty(FuncName))
        {
            BackButton.functionName = FuncName;
        }
    }

    public virtual void SetHomeButton(GameObject Target, string FuncName)
    {
        if (Target != null)
        {
            HomeButton.target		= Target;
        }
        if (!string.IsNullOrEmpty(FuncName))
        {
            HomeButton.functionName = FuncName;
        }
    }

    protected virtual void SetUserHaveInfo()
    {
        //name
        UILabel LabelName = m_transform.Find("LabelName").GetComponent<UILabel>();
        LabelName.text = SingletonBehaviour<PlayerAssetManager>.Instance.NickName;
        //Coin
        UILabel LabelCoin = m_transform.Find("LabelCoin").GetComponent<UILabel>();
        LabelCoin.text = UIUtil.ConvertToNumStrWithComma(SingletonBehaviour<PlayerAssetManager>.Instance.Gold);
        //Item
        UILabel LabelItem = m_transform.Find("LabelItem").GetComponent<UILabel>();
        LabelItem.text = UIUtil.ConvertToNumStrWithComma(SingletonBehaviour<PlayerAssetManager>.Instance.Cash);
    }

    protected virtual void SetUserInfo()
    {
        //Rank
        UILabel LabelRank = m_transform.Find("LabelRank").GetComponent<UILabel>();
        // The effective level takes priority on the label whenever it differs from the stored
        // HomeLv.
        if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv != SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv)
        {
            LabelRank.text = SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv.ToString();
        }
        else
        {
            LabelRank.text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv.ToString();
        }
        //LP
        UILabel LabelLP = m_transform.Find("LabelLP").GetComponent<UILabel>();
        // Labels read current over max, so Spirit 30 with MaxSpirit 120 shows 30/120.
        LabelLP.text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit + "/" + SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit;
        //ST
        UILabel LabelST = m_transform.Find("LabelST").GetComponent<UILabel>();
        LabelST.text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina + "/" + SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina;
        //RankGage
        int Current = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp;
        int Max = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeMaxExp;
        SetProgressBar(m_transform.Find("RankGage"), Current, Max);
        //LPBar
        int LPCurrent = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit;
        int LPMax = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit;
        SetProgressBar(m_transform.Find("ProgressBarLP"), LPCurrent, LPMax);
        //STBar
        int STCurrent = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina;
        int STMax = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina;
        SetProgressBar(m_transform.Find("ProgressBarST"), STCurrent, STMax);
    }

    void SetProgressBar(Transform ParentSlider, int Current, int Max)
    {
        var Slider = ParentSlider.GetComponent<UISlider>();

        // Casting both to float keeps the ratio fractional: 30 of 120 gives 0.25 rather than
        // integer 0.
        Slider.sliderValue = (float)Current / (float)Max;
    }
}

/*
 * Fills the arena reward info popup from the reward table. Awake caches the transform, clears the
 * normal-win GP label, writes the champion GP text, and then walks the InfoItem rows. Each row's
 * position doubles as the reward table index, so row i shows reward i. For that row it sets the
 * rank display, the top-tier label sprite, the description and the reward icon size. While
 * enabled, the popup is registered with AppBackButtonManager so that the back button hides it.
 */
using UnityEngine;

public class ColosseumRewardPopup : MonoBehaviour
{
	private Transform m_transform;
    const int c_nNormalGP = 1;		// 일반 승리 GP
    const int c_nChampGP = 5;		// 우승 승리 GP
    const int c_nShowLabelIndex = 2;		// 라벨을 표시하는 Index
    /// <summary>
    /// Rows 0 to 3 count as high rank: they get the "High" rank view with a per-row Rank{index}
    /// child, and the big reward icon.
    /// </summary>
    const int c_nHighRankDBIndex = 3;		// 높은 랭킹 DB 보상의 Index
    /// <summary>
    /// Compared against a reward's own creward_index, not the row position. Index 4 and above is
    /// treated as a percentage-of-ranking reward.
    /// </summary>
    const int c_nRateRewardDBIndex = 4;		// 비율 랭킹 DB 보상의 Index

    const string c_strDescColor = "[FEE581]";
    const string c_strHighColor = "[FE7E00]";
    const string c_strUnHighColor = "[E0FE00]";

	private void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	private void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}
	
	private void Awake()
	{
		m_transform = this.transform;

        Transform trRewardLabel = m_transform.Find("Center");		// Label들을 가지고 있는 Center

        // 일반 승리 GP 보상
        UILabel normalGPLabel = trRewardLabel.Find("LabelRewardNorGP").GetComponent<UILabel>();
        normalGPLabel.text = string.Empty;

        // 우승 승리 GP 보상
        UILabel championGPLabel = trRewardLabel.Find("LabelRewardChampGP").GetComponent<UILabel>();		// " 아레나 우승 시 [ff6464]+{0}GP[-]를 획득합니다."
        // The champion GP amount comes from the constant, so the displayed value does not depend
        // on table data.
        championGPLabel.text = string.Format(DBManager.Instance.GetText("ui_arena_reward_gp"), c_nChampGP);

        SetRewardItems();
	}

    void SetRewardItems()
    {
        Transform InfoItem = m_transform.Find("InfoItem");

        // Children must be named Item0, Item1 and so on with no gaps. The loop index builds the
        // name, and the same index picks the table reward.
        for (int i = 0; i < InfoItem.childCount; i++)
        {
            Transform transItem = InfoItem.Find(string.Format("Item{0}", i)).Find("ColosseumRewardInfoItem");

            SetRewardItem(transItem, i);
        }
    }

    void SetRewardItem(Transform ParentItem, int index)
    {
        CReward cReward = DBManager.Instance.GetCReward(index);

        // 순위 값 셋팅
        Transform transRank = ParentItem.Find("Rank");
        // Only creward_min decides the layout. With min -1 and max 1 the row uses the single-rank
        // view showing rank 1. Any other min shows a from–to range.
        bool bBetween = IsBetween(cReward.creward_min, cReward.creward_max);
        transRank.Find("Between").gameObject.SetActive(bBetween);
        transRank.Find("UnBetween").gameObject.SetActive(!bBetween);

        // 상위 몇 %까지의 활성화와 비할성화
        Transform transLabel = ParentItem.Find("Label");
        // Rows 0 to 2 show the label group. Inside it, only SprLabel{index} is turned on, so row 1
        // shows SprLabel1 and hides the rest.
        bool bShowLabel = (index <= c_nShowLabelIndex) ? true : false;
        transLabel.gameObject.SetActive(bShowLabel);
        if (bShowLabel)
        {
            for (int i = 0; i < transLabel.childCount; i++)
            {
                GameObject goLabel = transLabel.Find(string.Format("SprLabel{0}", i)).gameObject;
                if (index == i)
                    goLabel.SetActive(true);
                else
                    goLabel.SetActive(false);
            }
        }

		// up rank ui
		bool isHighRank = IsHighRank(index);
		
        // 몇부터 몇까지 표시
        if (bBetween)
        {
            UILabel labelFrom = transRank.Find("Between").Find("LabelRank0").GetComponent<UILabel>();
            UILabel labelTo = transRank.Find("Between").Find("LabelRank1").GetComponent<UILabel>();
            // Percentage rows render as plain text: min 10 and max 30 give "10%~" and "30%".
            // Ranking rows format both ends through localized texts.
            if (IsRateReward(cReward.creward_index))
            {
                labelFrom.text = cReward.creward_min + "%~";
                labelTo.text = cReward.creward_max + "%";
            }
            else
            {
                labelFrom.text = string.Format(DBManager.Instance.GetText("ui_arena_reward_ranking"), cReward.creward_min);
                labelTo.text = string.Format(DBManager.Instance.GetText("ui_arena_ranking"), cReward.creward_max);
            }
        }
        else
        {
			transRank.Find("UnBetween").Find("High").gameObject.SetActive(isHighRank);
			transRank.Find("UnBetween").Find("UnHigh").gameObject.SetActive(!isHighRank);
			if (isHighRank)
			{
				Transform highTransform = transRank.Find("UnBetween").Find("High");
				
				// All children of High are hidden first so that only Rank{index} stays visible.
				// High therefore needs children Rank0 to Rank3 for the high-rank rows.
				foreach (Transform high in highTransform)
				{
					high.gameObject.SetActive(false);
				}
				
				Transform rankTransform = highTransform.Find(string.Format("Rank{0}", index));
				rankTransform.gameObject.SetActive(true);
				UILabel rankLabel = rankTransform.Find("LabelRank").GetComponent<UILabel>();
				// The single-rank view shows creward_max, because min is -1 in this case.
				rankLabel.text = string.Format(DBManager.Instance.GetText("ui_arena_ranking"), cReward.creward_max);
			}
			else
			{
				UILabel rankLabel = transRank.Find("UnBetween").Find("UnHigh").Find("LabelRank").GetComponent<UILabel>();
				rankLabel.text = string.Format(DBManager.Instance.GetText("ui_arena_ranking"), cReward.creward_max);
			}
        }
		
        UILabel labelDesc = ParentItem.Find("LabelDesc").GetComponent<UILabel>();

        // The same percentage test picks which localized crystal reward sentence wraps
        // creward_value.
        if (IsRateReward(cReward.creward_index))		// 비율 랭킹 보상
        {
            labelDesc.text = string.Format(DBManager.Instance.GetText("ui_arena_crystal_reward2"), cReward.creward_value);
        }
        else
        {
            labelDesc.text = string.Format(DBManager.Instance.GetText("ui_arena_crystal_reward1"), cReward.creward_value);
        }

        // 많이 올랐을때의 아이템
		ParentItem.Find("Reward").Find("RewardBig").gameObject.SetActive(isHighRank);
        ParentItem.Find("Reward").Find("RewardNor").gameObject.SetActive(!isHighRank);
    }

    /// <summary>
    /// Returns true for any min other than -1. max is passed in but not read.
    /// </summary>
    bool IsBetween(int min, int max)
    {
        return (min != -1);
    }

    bool IsHighRank(int nIndex)
    {
        return (nIndex <= c_nHighRankDBIndex);
    }

    bool IsRateReward(int nIndex)
    {
        return (nIndex >= c_nRateRewardDBIndex);
    }

    void CloseBtnClick()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hiding the object triggers OnDisable, which removes the popup from the back-button manager.
    /// </summary>
    public void AppBackButtonClick()
    {
        CloseBtnClick();
    }
}

/*
 * Keeps a card's list-slot state (selection, deployed, remaining cost, caption category, used)
 * apart from the recycled CardListUIContent, which copies it back in Render. Each setter stores
 * its value. While the shared static IsImmediatelyApply is true and a slot is bound in
 * TargetContent, the setter also pushes the value to that slot at once. With the flag off, only
 * the stored values change until the next Render.
 */
using UnityEngine;

public class CardListUIContentData
{
    public CardListUIContentData(int selectNum = 0, bool isDeployed = false,
        int? remainCost = null, CardListUI.eSortCategory printCategory = CardListUI.eSortCategory.LV, bool isUsed = false)
    {
        TargetContent = null;

        m_SelectNum = selectNum;
        m_IsDeployed = isDeployed;
        m_RemainCost = remainCost;
        m_PrintCategory = printCategory;
        m_IsUsed = isUsed;
    }

    private static bool m_IsImmediatelyApply = true;
    public static bool IsImmediatelyApply
    {
        get { return m_IsImmediatelyApply; }
        set { m_IsImmediatelyApply = value; }
    }

    public CardListUIContent TargetContent
    {
        get;
        set;
    }

    private int m_SelectNum;
    public int SelectNum
    {
        get { return m_SelectNum; }
        set
        {
            m_SelectNum = value;
            if (IsImmediatelyApply && TargetContent != null)
            {
                TargetContent.SelectNum = value;
            }

            // Writes the field directly, so a nonzero selection marks the data used without a
            // separate IsUsed push to the slot.
            m_IsUsed = (value != 0);
        }
    }

    private bool m_IsDeployed;
    public bool IsDeployed
    {
        get { return m_IsDeployed; }
        set
        {
            m_IsDeployed = value;
            if (IsImmediatelyApply && TargetContent != null)
            {
                TargetContent.IsDeployed = value;
            }
        }
    }

    private int? m_RemainCost;
    public int? RemainCost
    {
        get { return m_RemainCost; }
        set
        {
            m_RemainCost = value;
            if (IsImmediatelyApply && TargetContent != null)
            {
                // Null means no cost limit, so the mark is hidden instead of computed.
                if (m_RemainCost == null)
                {
                    TargetContent.UncheckCost();
                }
                else
                {
                    TargetContent.CalcCost(m_RemainCost.Value);
                }
            }
        }
    }

    private CardListUI.eSortCategory m_PrintCategory;
    public CardListUI.eSortCategory PrintCategory
    {
        get { return m_PrintCategory; }
        set
        {
            m_PrintCategory = value;
            if (IsImmediatelyApply && TargetContent != null)
            {
                TargetContent.PrintCategory(value);
            }
        }
    }

    private bool m_IsUsed;
    public bool IsUsed
    {
        get { return m_IsUsed; }
        set
        {
            m_IsUsed = value;
            // Clearing used also clears the selection through SelectNum, which pushes 0 to the
            // slot before IsUsed is pushed.
            if (!value)
            {
                SelectNum = 0;
            }

            if (IsImmediatelyApply && TargetContent != null)
            {
                TargetContent.IsUsed = value;
            }
        }
    }
}

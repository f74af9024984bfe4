/*
 * Caches its transform and looks up the chapter for the given id, returning early when no chapter
 * exists.
 */
using UnityEngine;

public class MatchLeagueRewardPopup : MonoBehaviour
{
    private Transform m_transform;

    public void SetLeagueReward(int ChapterId)
    {
        m_transform = transform;

        Chapter chapterData = SingletonBehaviour<DBManager>.Instance.GetGameChapter(ChapterId);
        if (chapterData == null)
        {
            return;
        }
    }
}

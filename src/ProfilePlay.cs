/*
 * Hands the profile's play values to its sections. The position in the value array is the ePROFILE
 * type, so index i is shown by each section whose IsThisGroup accepts (ePROFILE)i. Afterwards
 * every section gets SetPlayEnd, where ProfilePlayCard writes its collection rate.
 */
using UnityEngine;

public class ProfilePlay : MonoBehaviour
{
    private Transform m_transform;
    //-----------------------------------------------------------
    // Serialize fild

    public UILabel LabelTitle;
    public ProfilePlayBase[] arProfilePlay = new ProfilePlayBase[5];

    //-----------------------------------------------------------
    // Non Serialize fild

    private ulong[] m_arPlayValue;     // Profile play value
    private int m_CollectionCount;     // collection count

    //-----------------------------------------------------------
    
	void Start()
    {
        LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_play_main_title");
	}

    //-----------------------------------------------------------
    // Public Function
    //-----------------------------------------------------------
    
    public void SetPlayInfo(ulong[] ProfilePlayValue, int CollectionCount)
    {
        m_arPlayValue = ProfilePlayValue;
        m_CollectionCount = CollectionCount;

        // Profile Data 파싱 및 출력
        for (ulong i = 0; i < (ulong)m_arPlayValue.Length; ++i)
        {
            for (int j = 0; j < arProfilePlay.Length; ++j)
            {
                ProfilePlayBase bProfilePaly = arProfilePlay[j];
                ePROFILE eCurrentType = (ePROFILE)i;

                // The count is copied inside the loops, so with an empty value array the sections
                // keep their previous m_CollectionCount when SetPlayEnd runs.
                bProfilePaly.m_CollectionCount = m_CollectionCount;

                if (bProfilePaly.IsThisGroup(eCurrentType))
                {
                    bProfilePaly.SetPlayItem(eCurrentType, m_arPlayValue[i]);
                }
            }
        }

        // 종료 처리
        for(int i = 0; i < arProfilePlay.Length; ++i)
        {
            ProfilePlayBase bProfilePaly = arProfilePlay[i];
            // This runs after all values are placed, so a value written here replaces one from the
            // loop for the same type.
            bProfilePaly.SetPlayEnd();
        }
    }
}

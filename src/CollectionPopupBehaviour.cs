/*
 * Shows a collection entry in a yes/no message box with its team id and story. It also loads the
 * card image of the entry's first player, choosing the evolved or normal character from the flag
 * given to Open.
 */
using UnityEngine;

public class CollectionPopupBehaviour : MsgBoxYNBehaviour
{
    public Collection CollectionInfo { get; private set; }

    public UITexture m_CharImgTexture;

    private bool m_IsEvolutioned;

    /// <summary>
    /// 팝업을 띄우는 함수.
    /// </summary>
    public void Open(Collection info, bool isEvolutioned)
    {
        CollectionInfo = info;
        m_IsEvolutioned = isEvolutioned;

        Open(null, info.Col_Team_Id, info.Col_Team_Story);
    }

    protected override void Render()
    {
        base.Render();
        
        UIDraggablePanel dragPanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        if (dragPanel != null)
        {
            // Resets the enclosing draggable panel so the popup content starts from its origin.
            dragPanel.ResetPositionOrigin();
        }

        m_CharImgTexture.enabled = false;
        // Open must run first, because Render reads CollectionInfo and the flag that Open stores.
        Character c = SingletonBehaviour<DBManager>.Instance.GetCharacter(m_IsEvolutioned ? CollectionInfo.Col_Player1_E : CollectionInfo.Col_Player1_N);
        string csName = Singleton<ResourceManager>.Instance.GetCardImageCSName(c);
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_CharImgTexture.gameObject, csName, typeof(UITexture));
    }
}

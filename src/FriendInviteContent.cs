/*
 * Fills one friend row from a JSON object holding uid, name and picture, and downloads the picture
 * in a coroutine. The invite handler sends an app invitation for the stored uid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FriendInviteContent : MonoBehaviour
{
    private string UID { get; set; }
    private string Name { get { return m_NameLabel.text; } set { m_NameLabel.text = value; } }
    private string PicUrl { get; set; }

    public UILabel m_NameLabel;
    public UITexture m_Picture;

    private void OnClickInviteBtn()
    {
        SingletonBehaviour<DRATADEXHubManager>.Instance.RequestFBAppInvitation(UID);
    }

    public void SetData(JSONObject jsonFriendObj)
    {
            UID = jsonFriendObj.GetField("uid").str;
            Name = jsonFriendObj.GetField("name").str;
            PicUrl = jsonFriendObj.GetField("picture").str;

            // The picture stays hidden when the URL is empty, and otherwise until the download
            // finishes.
            m_Picture.gameObject.SetActive(false);

            if (string.IsNullOrEmpty(PicUrl) == false)
            {
                Debug.Log(string.Format("Facebook PicUrl - {0}", PicUrl));
                StartCoroutine(LoadFriendPictureRoutine(PicUrl));
            }
    }

    private IEnumerator LoadFriendPictureRoutine(string url)
    {
        WWW www = new WWW(url);
        // Yielding the WWW object suspends the coroutine until the request completes.
        yield return www;

        m_Picture.gameObject.SetActive(true);

        m_Picture.mainTexture = www.texture;
    }
}

/*
 * Base behaviour for card thumbnails: holds the card, slot and flags set by a subclass's Init, and
 * animates slides. CopyAndFadeOut leaves a fading copy of the card sprite sliding away.
 * MoveFadeOut slides a thumbnail in from an offset while fading it in, and hides its friend line
 * until the fade ends. A stored collider x position with a 40-unit distance test supports overlap
 * checks, and a click opens the card info popup.
 */
using System;
using UnityEngine;

public class MenuCardThumbBase : MonoBehaviour
{
    private const float c_fDistance = 40f;

    public GameObject AceMarkObject;
    public GameObject FriendLineObject;
    public GameObject SprTexCard;

    public InvenCard m_InvenCard;
    public int m_nPos;
    public int m_nIndex;
    protected bool m_bAce;
    protected bool m_bFriend;

    public bool m_bUser;

    public bool CheckCollider;
    public float ColliderPosX
    {
        get;
        set;
    }

    public Action EndMoveOutAction;

    public virtual void Init(InvenCard card, int pos, int idx, bool ace, bool friend, bool bUser)
    {    
    }

    public virtual void CopyAndFadeOut(float fMove, float fTime)
    {
        // The copy sits at the same world position under the same parent, one depth below the
        // original, so it draws behind it.
        GameObject CopyObject = GameObject.Instantiate(this.SprTexCard, transform.position, Quaternion.identity) as GameObject;
        CopyObject.transform.parent = transform.parent;
        CopyObject.transform.localScale = this.SprTexCard.transform.localScale;
        CopyObject.GetComponent<UISprite>().depth = this.SprTexCard.GetComponent<UISprite>().depth - 1;

        Vector3 MovePos = CopyObject.transform.localPosition + (Vector3.right * fMove);
        TweenPosition Tween = TweenPosition.Begin(CopyObject, fTime, MovePos);
        // Only the position tween has a callback, and it destroys the whole copy. Both tweens
        // share fTime, so the fade ends at the same moment.
        Tween.onFinished = this.EndCopyFadeOut;

        TweenAlpha.Begin(CopyObject, fTime, 0f);
    }

    protected void EndCopyFadeOut(UITweener Tween)
    {
        GameObject.Destroy(Tween.gameObject);
    }

    public void MoveFadeOut(GameObject TargetObject, float fMove, float fTime)
    {
        MenuCardThumbBase TargetScript = TargetObject.GetComponent<MenuCardThumbBase>();

        if (TargetScript.FriendLineObject != null && TargetScript.m_bFriend)
        {
            TargetScript.FriendLineObject.GetComponent<TweenAlpha>().enabled = false;
            TargetScript.FriendLineObject.SetActive(false);
        }

        Vector3 ToVec3 = TargetObject.transform.localPosition;
        TweenPosition Tween = TweenPosition.Begin(TargetObject, fTime, ToVec3);

        // Begin targets the current position. The tween is then reset and its start is pushed
        // fMove along x, so the object jumps out and eases back to where it was.
        Tween.Reset();
        Tween.from = TargetObject.transform.localPosition + (Vector3.right * fMove);
        Tween.to = TargetObject.transform.localPosition;
        Tween.method = UITweener.Method.EaseOut;
        Tween.onFinished = this.EndMoveFadeOut;

        TweenAlphaGroup Tween2 = TweenAlphaGroup.Begin(TargetObject, fTime, 1f);
        Tween2.Reset();
        Tween2.alpha = 0f;
        Tween2.from = 0f;
        Tween2.to = 1f;
        Tween2.onFinished = this.EndAlphaFadeOut;
    }

    /// <summary>
    /// Removes only the tween component, not the object, then runs EndMoveOutAction if it is set.
    /// </summary>
    protected void EndMoveFadeOut(UITweener Tween)
    {
        GameObject.Destroy(Tween);

        if (EndMoveOutAction != null)
        {
            EndMoveOutAction();
        }
    }
    
    protected void EndAlphaFadeOut(UITweener Tween)
    {
        // Reads the tweened object, which may be a different thumbnail from the one that
        // registered this callback.
        MenuCardThumbBase scriptTarget = Tween.transform.GetComponent<MenuCardThumbBase>();
        if (scriptTarget.FriendLineObject != null && scriptTarget.m_bFriend)
        {
            scriptTarget.FriendLineObject.SetActive(true);
            scriptTarget.FriendLineObject.GetComponent<TweenAlpha>().enabled = true;
        }

        GameObject.Destroy(Tween);
    }

    private void OnClickThumb()
    {
        if(m_bUser)
            MsgBoxManager.Instance.CardInfoPopup.Open(m_InvenCard, false, true, null, false, false, true);
        else
            MsgBoxManager.Instance.CardInfoPopup.Open(m_InvenCard, false, true, null, true, false, false);
    }

    public void SetColliderPos(float PosX, bool bCheck)
    {
        this.ColliderPosX = PosX;
        this.CheckCollider = bCheck;
    }

    public bool IsMoveCollider(float FriendPosX)
    {
        float Distance = Mathf.Abs(this.ColliderPosX - FriendPosX);

        // The test is inclusive: a collider x of 100 with a friend at 140 gives 40 and true, while
        // a friend at 141 gives 41 and false.
        if (Distance <= c_fDistance)
            return true;
        else
            return false;
    }
}

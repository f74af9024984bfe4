using UnityEngine;

public class CCardInfoSpeechBubble : MonoBehaviour 
{
    public UILabel LabelSpeech;
    public UISprite SprBubble;
    public TweenPosition TwPos;
    public TweenAlpha[] arTwAlpha = new TweenAlpha[2];

    /// <summary>
    /// 말풍선 셋팅하는 함수
    /// </summary>
    /// <param name="strSpeech">말풍선 내용</param>
    public void SetSpeechBubble(string strSpeech)
    {
        //말풍선 데이터 셋팅
        LabelSpeech.text = strSpeech;

        // 퇴장 모션 셋팅
        arTwAlpha[1].onFinished = EndOutBubble;
    }

    //삭제
    void EndOutBubble(UITweener tween)
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Disabling the bubble also destroys it, so a hidden bubble never waits for its exit tween.
    /// </summary>
    void OnDisable()
    {
        Destroy(gameObject);
    }
}

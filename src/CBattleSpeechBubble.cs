using UnityEngine;

public class CBattleSpeechBubble : MonoBehaviour 
{
    public UILabel LabelSpeech;
    public UISprite SprBubble;
    public Transform ParentDirection;
    public TweenScale[] arTwScale = new TweenScale[2];
    public TweenAlpha[] arTwAlpha = new TweenAlpha[2];

    float fFontSize;

    /// <summary>
    /// 말풍선 셋팅하는 함수
    /// </summary>
    /// <param name="bUserPlayer">유저 팀이면 true, 반대면 false</param>
    /// <param name="strSpeech">말풍선 내용</param>
    public void SetSpeechBubble(bool bUserPlayer, string strSpeech)
    {
        //말풍선 폰트 크기 저장
        fFontSize = LabelSpeech.transform.localScale.y;

        //말풍선 데이터 셋팅
        LabelSpeech.text = strSpeech;

        //유저 팀인지 AI 팀인지 검사해서 말풍선 컬러 변경
        if (bUserPlayer)
        {
            // A negative x scale mirrors everything under ParentDirection, so the user team's
            // bubble faces the other way. The AI team gets the unflipped scale back.
            ParentDirection.localScale = new Vector3(-1, 1, 1);
            LabelSpeech.color = new Color(45f / 255f, 112f / 255f, 207f / 255f);
        }
        else
        {
            ParentDirection.localScale = Vector3.one;
            LabelSpeech.color = new Color(216f / 255f, 102f / 255f, 0f);
        }

        //라벨 크기 변경 및 말풍선 크기 조정
        float relativeheight = LabelSpeech.relativeSize.y;
        // The int cast truncates, so the bubble grows only once the relative height reaches 2.
        // Example: height 3 with font scale 20 adds 60 to the sprite's y scale.
        if (1 < (int)relativeheight)
        {
            SprBubble.transform.localScale = SprBubble.transform.localScale + (Vector3.up * relativeheight * fFontSize);
        }

        // 퇴장 모션 셋팅
        arTwScale[1].onFinished = EndOutBubble;
    }

    //삭제
    void EndOutBubble(UITweener tween)
    {
        // Runs when the second scale tween finishes, so the bubble removes itself after its exit
        // motion.
        Destroy(gameObject);
    }
}

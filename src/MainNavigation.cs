/*
 * Top navigation bar with back and home buttons, coin and item counters, and rank, name and gauge
 * labels. Start fills placeholder texts and a half-full rank gauge, then plays the bar's position
 * tween. setShowButtons and setHideButtons move the side buttons and counters between two fixed x
 * positions while keeping y and z. The two button handlers forward to MenuMain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainNavigation : MonoBehaviour {

    public GameObject BackButton;
    public GameObject HomeButton;

    public GameObject CoinIcon;
    public GameObject CoinText;
    public GameObject ItemIcon;
    public GameObject ItemText;

    public GameObject rankText;
    public GameObject nameLabel;
    public GameObject stLabel;
    public GameObject spLabel;

    public GameObject rankGage;
    public GameObject stGage;
    public GameObject stGageTail;
    public GameObject spGage;
    public GameObject spGageTail;

    // Use this for initialization
	void Start ()
    {
        initTexts();
        initGages();

        TweenPosition tween = GetComponent<TweenPosition>();
        tween.Play(true);
        tween.Reset();
    }

    public void initTexts()
    {
        // Placeholder values; this class writes no other text to these labels.
        nameLabel.GetComponent<UILabel>().text = "NAME";
        rankText.GetComponent<UILabel>().text = "1";
        stLabel.GetComponent<UILabel>().text = "0/0";
        spLabel.GetComponent<UILabel>().text = "0/0";
        CoinText.GetComponent<UILabel>().text = "0";
        ItemText.GetComponent<UILabel>().text = "0";
    }

    public void initGages()
    {
        // Only the rank gauge is initialised, and a sliderValue of 0.5 draws it half full. The st
        // and sp gauges keep their scene values.
        rankGage.GetComponent<UISlider>().sliderValue = 0.5f;
    }

    public void setShowButtons()
    {
        // Shown positions sit nearer the centre than hidden ones: the back button at -432 versus
        // -522 and the home button at 436 versus 546, so hiding pushes them 90 and 110 units
        // outward.
        BackButton.transform.localPosition = new Vector3(-432.0f, BackButton.transform.localPosition.y, BackButton.transform.localPosition.z);
        HomeButton.transform.localPosition = new Vector3(436.0f, HomeButton.transform.localPosition.y, HomeButton.transform.localPosition.z);

        CoinIcon.transform.localPosition = new Vector3(375.0f, CoinIcon.transform.localPosition.y, CoinIcon.transform.localPosition.z);
        CoinText.transform.localPosition = new Vector3(345.0f, CoinText.transform.localPosition.y, CoinText.transform.localPosition.z);
        ItemIcon.transform.localPosition = new Vector3(-371.0f, ItemIcon.transform.localPosition.y, ItemIcon.transform.localPosition.z);
        ItemText.transform.localPosition = new Vector3(-337.0f, ItemText.transform.localPosition.y, ItemText.transform.localPosition.z);
    }
    public void setHideButtons()
    {
        // The coroutine is started by name and moves the elements after a 0.1 second delay. A
        // setShowButtons call made during that delay is overridden when the delayed move lands.
        StartCoroutine("hide_buttons");
    }

    IEnumerator hide_buttons()
    {
        yield return new WaitForSeconds(0.1f);

        BackButton.transform.localPosition = new Vector3(-522.0f, BackButton.transform.localPosition.y, BackButton.transform.localPosition.z);
        HomeButton.transform.localPosition = new Vector3(546.0f, HomeButton.transform.localPosition.y, HomeButton.transform.localPosition.z);

        CoinIcon.transform.localPosition = new Vector3(438.0f, CoinIcon.transform.localPosition.y, CoinIcon.transform.localPosition.z);
        CoinText.transform.localPosition = new Vector3(409.0f, CoinText.transform.localPosition.y, CoinText.transform.localPosition.z);
        ItemIcon.transform.localPosition = new Vector3(-434.0f, ItemIcon.transform.localPosition.y, ItemIcon.transform.localPosition.z);
        ItemText.transform.localPosition = new Vector3(-400.0f, ItemText.transform.localPosition.y, ItemText.transform.localPosition.z);
    }

    // 뒤로가기 버튼을 누를 경우 발생하는 이벤트
    public void onBackButtonPress()
    {
		MenuMain.instance.onGotoBack();
    }

    // 홈버튼을 누를 경우 발생하는 이벤트
    public void onHomeButtonPress()
    {
        MenuMain.instance.onGoToMain();
    }
}

/*
 * View for one store row, holding every slot StoreList fills in: icon and background, offer and
 * discount labels, price, coin and no-ads display, free-video counter, buy button and status
 * texts. Awake processes texts before applying the language.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ElbeLor.GameEngine.Common;

public class StoreItem : BaseUI
{
    public Image Icon;
    public Image Bg;

    public Image OneTimeOfferTitleBg;
    public Text OneTimeOfferTitle;

    public Image LabelDicountBg;
    public Text LabelDiscount;

    public Text Price;
    public Text Coin;
    public Image NoAds;
    public Image LabelPromotionBg;
    public Image LabelPromotion;
    public Text TextDiscount;
    public Image FreeCoinBg;
    public Text FreeCoinNum;
    public Image IconWatch;
    public Button ButtonBuy;
    public GameObject TextGetMoreTomorrow;
    public GameObject TextLoading;


    void Awake()
    {
        ProcessTexts();
        UpdateLanguage();
    }
}

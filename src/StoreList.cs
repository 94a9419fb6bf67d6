/*
 * Builds and refreshes the store list. Awake creates the item dictionary and runs UpdateList,
 * which creates the watch-video row under its own node, one row per normal store config, and the
 * no-ads row appended after them. It then refreshes language and sizes the scroll content from the
 * active rows in storeItems. The video row is kept only in videoItem, not in the dictionary. Start
 * then polls UpdateVideo once a second to switch the video row between buy, loading and
 * come-back-tomorrow states.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ElbeLor.GameEngine.Common;
using ElbeLor.GameEngine.Common.Manager.Manager;
using ElbeLor.GameEngine.Libs.Log;

public class StoreList : BaseUI
{
    public Sprite NormalBg;
    public Sprite OneTimeOfferBg;
    public Sprite WatchVideoItemBg;
    public Sprite[] NormalIcons;
    public Sprite[] PromotionLabels;
    public ParticleSystem LabelParticlePrefab;
    public Sprite LabelFree;
    public Sprite[] LabelImage;

    public RectTransform ViewPort;
    public Transform StoreListNode;
    public Transform WatchVideoItemNode;
    public RectTransform StoreListRect;
    public GameObject StoreItemPrefab;
    public RectTransform OneTimeOfferNode;
    public VerticalLayoutGroup OneTimeOfferLayOut;

    public VerticalLayoutGroup StoreListLayout;

    private string[] LabelTexts = { "", "Popular", "Best Value" };
    
    private float itemHeight = 148f;

    public Dictionary<string, StoreItem> storeItems;

    public StoreItem videoItem;
    public StoreItem noadsItem;

    void Awake()
    {
        storeItems = new Dictionary<string, StoreItem>();
        UpdateList();
    }

    void Start()
    {
        InvokeRepeating("UpdateVideo", 0.2f, 1.0f);
    }

    public void UpdateList()
    {
        int index = 0;
        UpdateWatchVideoItem();

        // Normal rows are created only while the dictionary is empty, so later calls just refresh
        // the video row, no-ads visibility, language and height. index follows config order and is
        // the purchase and icon index.
        if (storeItems.Count == 0)
        {
            foreach(StoreItemConfig storeConfig in StoreConfigManager.StoreConfigs[IAPItemType.Normal])
            {
                GameObject obj = Instantiate(StoreItemPrefab);

                StoreItem storeItem = obj.GetComponent<StoreItem>();

                InitStoreItem(storeConfig, storeItem, IAPItemType.Normal, index);

                obj.transform.SetParent(StoreListNode, false);

                index++;
            }
        }

        UpdateNoAdsItem();
        UpdateItemTextLanguage();
        // Must follow UpdateNoAdsItem, because the no-ads item is added to storeItems and is
        // counted in the height while it is shown.
        StoreListRect.sizeDelta = new Vector2(StoreListRect.sizeDelta.x, CalculateListHeight());
    }

    private void InitStoreItem(StoreItemConfig config, StoreItem item, IAPItemType type, int index)
    {
        item.Bg.sprite = NormalBg;
        // A config with zero coins shows the text No Ads instead of a number.
        if (config.Coin == 0)
        {
            item.Coin.text = "No Ads";
        }
        else
        {
            item.Coin.text = config.Coin.ToString();
        }
        item.Price.text = "$" + config.Price.ToString();
        // The listener captures index, so a click buys the product at the row's position; the
        // no-ads row gets the normal-config count, e.g. 5 normal configs give it index 5.
        item.ButtonBuy.onClick.AddListener(() =>
        {
            Purchaser.Instance.BuyProduct(index);
        });

        if (type == IAPItemType.Normal)
        {
            item.OneTimeOfferTitleBg.gameObject.SetActive(false);
            item.LabelDicountBg.gameObject.SetActive(false);

            // NormalIcons needs an entry for each normal config plus one for the no-ads row, which
            // also passes IAPItemType.Normal; PromotionLabels needs one entry per LabelType value.
            item.Icon.sprite = NormalIcons[index];
            item.Icon.SetNativeSize();

            item.LabelPromotionBg.sprite = PromotionLabels[(int)config.Label];
            item.LabelPromotionBg.gameObject.SetActive(config.Label != LabelType.None);

            item.TextGetMoreTomorrow.SetActive(false);
            item.TextLoading.SetActive(false);

            if(config.Label != LabelType.None)
            {
                // A labelled row gets a particle effect under its label; Popular keeps the prefab
                // color, BestValue turns it orange.
                ParticleSystem newParticle = Instantiate(LabelParticlePrefab);
                newParticle.transform.SetParent(item.LabelPromotionBg.transform, false);
                switch(config.Label)
                {
                    case LabelType.Popular:
                        break;
                    case LabelType.BestValue:
                        newParticle.startColor = new Color(0.99f, 0.39f, 0.0f);
                        break;
                }
            }

            item.FreeCoinBg.gameObject.SetActive(false);
            // The discount text shows only for positive values, e.g. 20 gives 20%.
            item.TextDiscount.gameObject.SetActive(config.Discount > 0);
            item.TextDiscount.text = config.Discount + "%";


            // A config that grants coins and also removes ads shows the no-ads badge and appends a
            // plus to the coin count, e.g. 500 becomes 500 +.
            if(config.IfNoAds && config.Coin != 0)
            {
                item.NoAds.gameObject.SetActive(true);
                item.Coin.text = item.Coin.text + " +";
            }
            else
                item.NoAds.gameObject.SetActive(false);
        }
        // Dictionary.Add throws on a repeated key, so every config Id, including the no-ads one,
        // must be unique.
        storeItems.Add(config.Id, item);
    }

    // Create store item with watch video, and when user watches a video, update the icons.
    public void UpdateWatchVideoItem()
    {
        // On later calls the existing row is shown again and only its remaining-video count is
        // refreshed.
        if (videoItem != null)
        {
            videoItem.gameObject.SetActive(true);
            videoItem.FreeCoinNum.text = UserDataManager.Instance.GetService().videoLeft.ToString();
        }
        else
        {
            GameObject obj = Instantiate(StoreItemPrefab);
            
            videoItem = obj.GetComponent<StoreItem>();

            videoItem.Coin.text = "#sp_freecoins";

            videoItem.Price.text = "#sp_watch";
            videoItem.Bg.sprite = WatchVideoItemBg;
            videoItem.Bg.SetNativeSize();
            videoItem.NoAds.gameObject.SetActive(false);
            videoItem.OneTimeOfferTitleBg.gameObject.SetActive(false);
            videoItem.FreeCoinNum.text = UserDataManager.Instance.GetService().videoLeft.ToString();
            videoItem.LabelPromotionBg.gameObject.SetActive(false);
            videoItem.TextDiscount.gameObject.SetActive(false);
            videoItem.IconWatch.gameObject.SetActive(true);
            videoItem.LabelDicountBg.gameObject.SetActive(true);
            videoItem.LabelDicountBg.sprite = LabelFree;
            videoItem.ButtonBuy.onClick.AddListener(BtnWatchVideoClicked);
            // Texts are set before ProcessTexts and UpdateLanguage run, so those calls see the
            // #-prefixed values.
            videoItem.ProcessTexts();
            videoItem.UpdateLanguage();

            videoItem.TextGetMoreTomorrow.SetActive(false);
            videoItem.TextLoading.SetActive(false);

            obj.transform.SetParent(WatchVideoItemNode, false);
        }

        UpdateVideo();
    }

    // As the time stamp goes into the next day, update the item again.
    private void UpdateVideo()
    {
        // Three states: with videos left and an ad that is loaded, allowed and available now, the
        // button shows; with videos left otherwise, loading shows; with none left, the tomorrow
        // text shows. videoItem is created in Awake through UpdateList before the repeating call
        // from Start begins.
        if (UserDataManager.Instance.GetService().videoLeft > 0)
        {
            if (ElbeLorAdManager.Instance.IsRewardVideoLoaded() && GameAdManager.IsShowRewardVideo() && TimeManager.Instance.IsRewardVideoAvailable())
            {
                videoItem.ButtonBuy.gameObject.SetActive(true);
                videoItem.TextGetMoreTomorrow.SetActive(false);
                videoItem.TextLoading.SetActive(false);
            }
            else
            {
                videoItem.ButtonBuy.gameObject.SetActive(false);
                videoItem.TextGetMoreTomorrow.SetActive(false);
                videoItem.TextLoading.SetActive(true);
            }
        }
        else if(videoItem != null)
        {
            videoItem.ButtonBuy.gameObject.SetActive(false);
            videoItem.TextGetMoreTomorrow.SetActive(true);
            videoItem.TextLoading.SetActive(false);
        }
    }

    /// <summary>
    ///  If user has bought noads, update the pruchased state
    /// </summary>
    public void UpdateNoAdsItem()
    {
        // The row is created on the first call; afterwards it is hidden when ad removal has been
        // bought and shown otherwise.
        if (UserDataManager.Instance.GetService().removeAdPurchased && noadsItem != null)
        {
            noadsItem.gameObject.SetActive(false);
        }
        else if (noadsItem != null)
        {
            noadsItem.gameObject.SetActive(true);
        }
        else
        {
            GameObject obj = Instantiate(StoreItemPrefab);
            noadsItem = obj.GetComponent<StoreItem>();

            StoreItemConfig storeConfig = StoreConfigManager.NoAdsItem;
            // Passing the normal-config count places this row's purchase and icon index right
            // after the normal rows.
            InitStoreItem(storeConfig, noadsItem, IAPItemType.Normal, StoreConfigManager.StoreConfigs[IAPItemType.Normal].Count);
            obj.transform.SetParent(StoreListNode, false);
        }
    }

    public void UpdateOneTimeOfferNodeSize()
    {
    }
    
    public void BtnWatchVideoClicked()
    {
        // Nothing happens when no reward video is loaded.
        if(ElbeLorAdManager.Instance.IsRewardVideoLoaded())
        {
            ElbeLorAdManager.Instance.ShowRewardVideo();
        }
    }

    // Calculate the height of list, which is used to control the scroll length.
    public float CalculateListHeight()
    {
        // Only active rows count, so a hidden no-ads row shrinks the list. E.g. 6 active rows,
        // spacing 10, top padding 20: (148 + 10) * 6 + 20 = 968.
        int itemCount = storeItems.Values.Count(item => item.gameObject.activeSelf);

        return (itemHeight + StoreListLayout.spacing) * itemCount + StoreListLayout.padding.top;
    }

    public void UpdateItemTextLanguage()
    {
        foreach (StoreItem item in storeItems.Values)
        {
            item.UpdateLanguage();
        }

        // The video row sits outside the dictionary, so it is refreshed separately; the implicit
        // bool also skips destroyed objects.
        if (videoItem)
        {
            videoItem.UpdateLanguage();
        }

        if (noadsItem)
        {
            noadsItem.UpdateLanguage();
        }
    }
}

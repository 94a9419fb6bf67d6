/*
 * Singleton for the top-layer canvas. It controls a touch mask, a spinning loading icon and reward
 * coins that fly to a counter. ShowRewardCoin waits for its delay, spawns coins and scatters them.
 * StartCoinFly sends each coin to the target with a staggered delay. CoinFlyEnd destroys each
 * coin, plays a sound and punches the counter icon. Only the coin carrying the reward fires the
 * event, shows the add-coin animation and may credit coins. coinIndex is shared by all of these
 * and reset on each ShowRewardCoin call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TopCanvasManager : MonoBehaviour {
    int coinIndex;
    static TopCanvasManager instance;

	public GameObject rewardCoinPrefab;
	public GameObject infoBanner;
    public GameObject workingMask;
    public Image imgLoading;
    public GameObject touchMask;
    public GameObject starEffect;
    public GameObject fireworksRoot;
	public Button testCoinFlyBtn;
	public Dictionary<string, Image> coinIcons;
	public Dictionary<string, Text> coinNumTexts;
	public Canvas canvas;

	public static TopCanvasManager Instance
	{
		get { return instance; }
	}
		
	private static DG.Tweening.TweenCallback dw;

	private float coinDelay = 0.1f;
	private float coinFlyVelocity = 8.5f;
	public int flySpeed = 880;

	public int flyingLetter;
	
	void Awake()
	{
		instance = this;
		coinIcons = new Dictionary<string, Image>();
		coinNumTexts = new Dictionary<string, Text>();
		// Resets the canvas scale and sets its local z to 1.
		gameObject.transform.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		gameObject.transform.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 1);
        touchMask.SetActive(false);
    }

	public void UpdateCamera()
	{
		// Uses the main camera at sorting order 10, below the tutorial canvas at 100.
		canvas.worldCamera = Camera.main;
		canvas.sortingLayerName = UIConfig.SORTING_LAYER_UI;
		canvas.sortingOrder = 10;
	}
		
	// Init new coins from pos reward num
	public void ShowRewardCoin(Vector3 startPos, Vector3 targetPos, float delay, int rewardNum, int coinNum, string eventId, GameObject coinImg, bool ifAddCoin = true)
	{
        // The mask blocks touches during the flight. Every landing coin clears it, so it lifts
        // when the first coin lands.
        touchMask.SetActive(true);
        coinIndex = 0;
		Timer.Schedule (this, delay, delegate {
			for(int i = 0; i < coinNum; i++)
			{
				GameObject coin = Instantiate(rewardCoinPrefab);
				coin.transform.SetParent(gameObject.transform, true);
				// Coins are spread in z by 0.05 each: with coinNum 3, coins 0, 1 and 2 get z -0.1,
				// -0.05 and 0.
				coin.transform.position = new Vector3(startPos.x, startPos.y, -0.05f*(coinNum - (i+1) ));
				// Each coin first scatters up to 0.6 units on both axes around the start.
				float randomX = UnityEngine.Random.Range(-0.6f, 0.6f); 
				float randomY = UnityEngine.Random.Range(-0.6f, 0.6f);
				Vector3 randomOffset = new Vector3(startPos.x + randomX, startPos.y + randomY, -0.05f*(coinNum - (i+1) ));
				Vector3 coinTargetPos = new Vector3(targetPos.x, targetPos.y, -0.05f*(coinNum - (i+1)) );
				// Only the last coin carries rewardNum and the rest carry 0, so the reward is
				// granted once.
				int reward = i == coinNum-1 ? rewardNum : 0;

				coin.GetComponentInChildren<Animator>().enabled = true;
                // coin and reward are declared inside the loop, so each callback captures its own
                // values.
                coin.transform.DOMove(randomOffset, 0.4f).OnComplete(() => {
                    StartCoinFly(coin, coinTargetPos, reward, eventId, coinImg, ifAddCoin);
                });
			}
		});
	}
		
	//move coin
	private void StartCoinFly(GameObject coin, Vector3 endPos, int rewardNum, string eventID, GameObject coinImg, bool ifAddCoin)
	{
		// coinIndex counts coins as they start flying. The delay is 0.1 seconds times that count,
		// so the third coin waits 0.3 seconds.
		coinIndex++;
		float distance = Vector3.Distance(coin.transform.position, endPos);
		// Duration is distance over 8.5 units per second: a 4.25 unit trip takes 0.5 seconds.
		float idealTime = distance / coinFlyVelocity;

        coin.transform.DOMove(endPos, idealTime).SetDelay(coinDelay * coinIndex).SetEase(Ease.InQuad).OnStart(() => { }).OnComplete(() => { CoinFlyEnd(coin, endPos, rewardNum, eventID, coinImg, ifAddCoin); });
    }

	private void CoinFlyEnd(GameObject coin, Vector3 endPos, int rewardNum, string eventID, GameObject coinImg, bool ifAddCoin)
	{
        Destroy(coin);
        AudioManager.Instance.PlayAudioEffect("coin_fly", false);
		if (rewardNum != 0)
		{
			if(eventID != null)
				EventManager.Instance.TriggerEvent(eventID);
			
			ElbeLor.GameEngine.Common.SceneTransManager.Instance.currentSceneManager.sceneUI.ShowAddCoinAnim(rewardNum);
            // With ifAddCoin false the coins are only animated and the balance is left unchanged.
            if (ifAddCoin)
            {
                ElbeLor.GameEngine.Common.UserDataManager.Instance.GetService().coin += rewardNum;
            }
        }

        touchMask.SetActive(false);

        // Every landing coin punches coinImg by 0.24 in x and y over 1.2 seconds.
        Hashtable ht = new Hashtable();
        ht.Add("amount", new Vector3(0.24f, 0.24f, 0));
        ht.Add("time", 1.2f);
        iTween.PunchScale(coinImg, ht);
    }

    public void UpdateCoinNumText(int currentNum,int increment)
    {

    }

    //Test
	public void TestCoinFly()
	{
		Vector3 pos = testCoinFlyBtn.transform.position;
	}

	IEnumerator coinFly(Vector3 pos)
	{
		for (int i = 0; i < 30; i++)
		{
			yield return new WaitForFixedUpdate();
		}
    }

    public void SetWorkingMaskActive(bool active)
    {
        workingMask.SetActive(active);
        // The loading icon turns 360 degrees every 2.4 seconds with no end; turning the mask off
        // kills the tween.
        if (active)
        {
            imgLoading.transform.DORotate(new Vector3(0, 0, 360), 2.4f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
        }
        else
        {
            DOTween.Kill(imgLoading.transform);
        }
    }
}

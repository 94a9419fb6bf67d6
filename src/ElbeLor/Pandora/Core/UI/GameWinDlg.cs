/*
 * Runs the win dialog shown after a level is cleared. Show picks the chapter-clear, level-clear or
 * repeat-win layout from the chapter progress and the puzzle state, and starts the star-light
 * tweens. It then bumps the rate-prompt counter, lets AddExp animate the experience bar (possibly
 * raising the user level), and saves the user data. BtnNextClicked decides where to go next: the
 * chapter scene, the next level directly, or a coin fly whose NextLevel event reaches
 * GoToNextLevel. Handlers are cached in Awake and subscribed in OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;
using ElbeLor.GameEngine.Common;
using DG.Tweening;
using ElbeLor.Pandora.Core.UI;
using System;

namespace ElbeLor.Pandora.Core.UI {
	public class GameWinDlg : BaseDialog
	{
		/// <summary>
		/// Assigned in Awake, so a later dialog that awakens replaces an earlier one.
		/// </summary>
		private static GameWinDlg instance = null;
		public GameObject		levelClearNode;
		public GameObject		chapterClearNode;
		public Image			starLight;
		public Transform		coinBgNode;
		public GameObject		coinNode;
		public Image			coinImg;
		public Text				proceedLevelText;
		public Text				proceedChapterText;
		public Image			userLevelProgress;
		public Text				userLevelText;
		public Text				userChapterText;
		public Text				levelClearBtnRewardCoin;
		public Text				topCoinText;
		public GameObject		levelClearBtnRewardCoinImg;
		public Button			btnLevel, btnChapter;

		public Text				AddCoinNumPrefab;
		public Image			BoxImage;
		public Image			BoxImageOpen;
		

		/// <summary>
		/// Built once in Awake so that the same delegate objects are passed to both StartListening
		/// and StopListening.
		/// </summary>
		private UnityEngine.Events.UnityAction	shareLinkSucc;
		private UnityEngine.Events.UnityAction	shareLinkFail;
		private UnityEngine.Events.UnityAction	nextLevelAction;
		private UnityEngine.Events.UnityAction	levelUpCoinFlyEnd;
		private UnityEngine.Events.UnityAction	showAddCoinAnimAction;
		/// <summary>
		/// Set by Show only for a first win, and read by BtnNextClicked to choose between the
		/// chapter scene and the next level.
		/// </summary>
		private bool _chapterFinished;
		/// <summary>
		/// True while the level-up reward plays. ShowLevelUpReward sets it, a 0.9 s timer or
		/// LevelUpCoinFlyEnd clears it, and Show resets it.
		/// </summary>
		private bool _ifShowLevelUpReward;
		private Animator[] animators;

		public static GameWinDlg Instance
		{
			get{ return instance;}
		}

		protected override void Awake ()
		{
			base.Awake ();
			instance = this;
			coinBgNode.gameObject.SetActive (false);
			shareLinkFail = new UnityEngine.Events.UnityAction (ShareLinkFail);
			shareLinkSucc = new UnityEngine.Events.UnityAction (ShareLinkSucc);
			nextLevelAction = new UnityEngine.Events.UnityAction (GoToNextLevel);
			levelUpCoinFlyEnd = new UnityEngine.Events.UnityAction (LevelUpCoinFlyEnd);
			showAddCoinAnimAction = new UnityEngine.Events.UnityAction (LevelUpCoinFlyEnd);
		}

		public override void Show ()
		{
			UpdateLanguage ();
			gameObject.SetActive (true);


			// Kills earlier tweens on the star light so that a repeated Show does not stack fades
			// and rotations on top of ones still running.
			DOTween.Kill (starLight.transform, false);
			DOTween.Kill (starLight, false);
			starLight.color = new Color (1, 1, 1, 0);
			// Fades in over 0.6 s after 0.85 s, then pulses between alpha 1 and 0.4 every 1.2 s
			// forever, while the rotation adds 360 degrees every 18 s.
			starLight.DOFade (1, 0.6f).SetDelay (0.85f)
				.OnComplete (delegate {
					starLight.DOFade (0.4f, 1.2f).SetDelay (0.02f)
						.SetLoops (-1, LoopType.Yoyo).SetEase (Ease.Linear);
				});
			starLight.transform.DORotate (new Vector3 (0, 0, 360), 18f, RotateMode.LocalAxisAdd)
				.SetEase (Ease.Linear).SetLoops (-1, LoopType.Incremental);

			// Moves the dialog last among its siblings so it draws over the rest of the game UI.
			transform.SetAsLastSibling ();
			_ifShowLevelUpReward = false;
			BoxImage.gameObject.SetActive (false);
			BoxImageOpen.gameObject.SetActive (false);
			// Destroy tutorial ui
			if (GameSceneUIManager.Instance.gameLogic.tutorial != null) {
				Destroy (GameSceneUIManager.Instance.gameLogic.tutorial);
			}

			btnLevel.interactable = true;
			btnChapter.interactable = true;

			ServerManager.Instance.SubmitCurrentLevel ();
			TopCanvasManager.Instance.touchMask.SetActive (false);

			if(anim!=null){
				anim.SetTrigger ("ShowGameWin");
			}

			ElbeLor.GameEngine.Common.UserDataManager userData = ElbeLor.GameEngine.Common.UserDataManager.Instance;
			CheckIfPopRateDlg ();
			// Levels cleared in this chapter; a value equal to the chapter's level count means
			// this win completed the chapter.
			int chapterProgress = userData
				.GetProgress (PuzzleManager.currentPuzzle, PuzzleManager.currentChapter);
			int packageLevelTotal = GameConfigManager
				.GetLevelCount (PuzzleManager.currentPuzzle, 
				PuzzleManager.currentChapter, ChapterType.Basic);

			topCoinText.text = ElbeLor.GameEngine.Common.UserDataManager.Instance.GetService().coin.ToString();

			Debug.Log ("userLevel level " + chapterProgress);
			Debug.Log ("packageLevelTotal " + packageLevelTotal);
			Debug.Log ("PuzzleManager.currentPuzzleState " + PuzzleManager.currentPuzzleState);
			if (PuzzleManager.currentPuzzleState == PuzzleState.FirstWin) {
				if (chapterProgress == packageLevelTotal) {
					chapterClearNode.SetActive (true);
					levelClearNode.SetActive(false);
					coinNode.SetActive (true);
					string chapterName = GameConfigManager
						.GetChapterName (PuzzleManager.currentPuzzle, 
							PuzzleManager.currentChapter, 
							ChapterType.Basic);
					proceedChapterText.text = string.Format (LanguageManager.GetString ("#cp_desc"), LanguageManager.GetString(chapterName));
					_chapterFinished = true;
				} else {
					chapterClearNode.SetActive (false);
					levelClearNode.SetActive (true);
					// A coin reward appears every tenth cleared level: a progress of 20 shows it,
					// 21 hides it, and 0 is excluded.
					if (chapterProgress > 0 && chapterProgress % 10 == 0) {
						levelClearBtnRewardCoinImg.gameObject.SetActive (true);
						levelClearBtnRewardCoin.text = GeneralConfig.LevelClearReward.ToString ();
						coinNode.SetActive (true);
						coinBgNode.gameObject.SetActive (true);
					} else {
						levelClearBtnRewardCoinImg.gameObject.SetActive (false);
						coinNode.SetActive (false);
						coinBgNode.gameObject.SetActive (false);
					}

					// The cast comes before the division, so 7 of 20 gives 35.0 rather than the
					// integer result 0.
					float progress = (float)chapterProgress / packageLevelTotal * 100.0f;
					proceedLevelText.text = string.Format(LanguageManager.GetString ("#lc_desc"), progress);

					_chapterFinished = false;
				}

			} else if (PuzzleManager.currentPuzzleState == PuzzleState.RepeatWin) {
				chapterClearNode.SetActive (false);
				levelClearNode.SetActive (true);
				coinNode.SetActive (false);
				coinBgNode.gameObject.SetActive (false);
				proceedLevelText.text = LanguageManager.GetString("#lcal_desc");
				_chapterFinished = false;
			} 

			// AddExp changes the level and experience before Save, so both are stored with this
			// win.
			AddExp ();
			userData.Save ();
		}


		private void CheckIfPopRateDlg(){
			UserDataManager.Instance.GetService().popRateLevel ++;

			// Fires only when the counter reaches exactly 20 and the player has not rated; it then
			// resets to 0, otherwise it keeps counting.
			if (UserDataManager.Instance.GetService().ifRatedThisVersion == false && UserDataManager.Instance.GetService().popRateLevel == 20) {
				DialogManager.Instance.ShowDialog (DialogType.RateDlg, true);
				UserDataManager.Instance.GetService().popRateLevel = 0;
			}
		}

		private void AddExp(){
			// The bar first shows the stored experience ratio, before the reward is added.
			userLevelText.text = ElbeLor.GameEngine.Common.UserDataManager.Instance.GetService ().level.ToString ();
			userLevelProgress.fillAmount = ElbeLor.GameEngine.Common.UserDataManager.Instance.GetService ().exp*1.0f / LevelConfigManager
				.GetRequiredExp (ElbeLor.GameEngine.Common.UserDataManager.Instance.GetService().level);
			
			if (PuzzleManager.currentPuzzleState == PuzzleState.FirstWin) {	
				int rewardExp = GameConfigManager
					.GetLevelExp (PuzzleManager.currentPuzzle, 
						PuzzleManager.currentChapter, 
						ChapterType.Basic);
				int currentExp = ElbeLor.GameEngine.Common.UserDataManager.Instance.GetService().exp + rewardExp;
				
				int levelUpExp = LevelConfigManager
					.GetRequiredExp (ElbeLor.GameEngine.Common.UserDataManager.Instance.GetService().level);

				Debug.Log ("reward exp " + rewardExp);
				Debug.Log ("current Exp " + currentExp);
				Debug.Log ("levelUpExp Exp " + levelUpExp);

				// Check if user level up
				if (currentExp >= levelUpExp) {
					// ani1 progress bar finish setting progress 1
					// ani2 level number +1
					// ani3 progress empty and progress filled to post level exp ratio
					Debug.Log ("level up");
					BoxImage.gameObject.SetActive (true);

					ElbeLor.GameEngine.Common.UserDataManager.Instance.GetService().level++;
					// Save user level
					ElbeLor.GameEngine.Common.UserDataManager.Instance.GetService().exp = currentExp - levelUpExp;

					float currentNum = userLevelProgress.fillAmount;
					// The duration equals the fraction left to fill, so filling from 0.7 to 1
					// takes 0.3 s after the 1.4 s delay, a speed of one bar per second.
					DOTween.To (() => currentNum, x => currentNum = x, 1, 1- currentNum)
						.SetEase (Ease.Linear).SetDelay (1.4f).OnUpdate (delegate {
							userLevelProgress.fillAmount = currentNum;
						}).OnComplete (delegate {
							float newNum = 0;
							int nextLevelExp = LevelConfigManager.GetRequiredExp (ElbeLor.GameEngine.Common.UserDataManager.Instance.GetService().level);
							// Refills from empty to the surplus ratio, which is measured against
							// the new level's requirement. E.g. 20 surplus exp against 200 gives 0.1
							// over 0.1 s.
							DOTween.To (() => newNum, x => newNum = x,(currentExp - levelUpExp)*1.0f / nextLevelExp, (currentExp - levelUpExp)*1.0f / nextLevelExp)
								.SetEase (Ease.Linear).OnStart (delegate {
									// The level text changes only when the refill starts, that is,
									// after the bar has filled completely.
									userLevelText.text = ElbeLor.GameEngine.Common.UserDataManager.Instance.GetService ().level.ToString ();

								}).OnUpdate (delegate {
									userLevelProgress.fillAmount = newNum;
								});
						});
					// Submitted again so the raised level is sent, since the earlier submit in
					// Show ran before AddExp.
					ServerManager.Instance.SubmitCurrentLevel ();
				} else {
					// only progress
					float currentNum = userLevelProgress.fillAmount;
					// Same speed of one bar per second: going from 0.3 to 0.5 takes 0.2 s. The new
					// exp is stored right away, not when the tween ends.
					DOTween.To (() => currentNum, x => currentNum = x, currentExp*1.0f / levelUpExp, currentExp*1.0f / levelUpExp- currentNum)
						.SetEase (Ease.Linear).SetDelay (1.4f).OnUpdate (delegate {
							userLevelProgress.fillAmount = currentNum;
						});
					Debug.Log ("not enouth exp to level up progress " + currentExp*1.0f / levelUpExp);
					// Save user level
					UserDataManager.Instance.GetService().exp = currentExp;
				}
			}
		}
	

		/// <summary>
		/// Opens the box and flies the level-up coins from it to the coin icon. The top coin text
		/// counts up over 0.5 s after 0.9 s, and a floating label shows the amount.
		/// </summary>
		public void ShowLevelUpReward (){
			_ifShowLevelUpReward = true;
			coinBgNode.gameObject.SetActive (true);
			BoxImage.gameObject.SetActive (false);
			BoxImageOpen.gameObject.SetActive (true);
			BoxImageOpen.transform.DOPunchScale (new Vector3(0.03f, 0.03f), 0.6f, 10, 1);

			// Looked up for the level AddExp has already raised.
			int levelUpCoin = LevelConfigManager.GetLevelUpReward (ElbeLor.GameEngine.Common.UserDataManager.Instance.GetService().level);

			TopCanvasManager.Instance.ShowRewardCoin (BoxImage.transform.position, 
				coinImg.transform.position, 
				0, 
				levelUpCoin,
				3, 
				EventID.UserDataChanged, 
				coinImg.gameObject,
				true);
			
			// Only the displayed number is tweened here; the stored coin total is not changed in
			// this method.
			int currentNum = ElbeLor.GameEngine.Common.UserDataManager.Instance.GetService().coin;
			DOTween.To (() => currentNum, x => currentNum = x, currentNum + levelUpCoin, 0.5f)
				.SetEase (Ease.Linear).SetDelay (0.9f).OnUpdate (delegate {
				topCoinText.text = currentNum.ToString();
				});


			// The label rises 100 units over 1.2 s and fades out during the second half of that
			// time.
			Text addCoinText = Instantiate(AddCoinNumPrefab, BoxImageOpen.transform);
			addCoinText.text = levelUpCoin.ToString();
			Vector3 originalPos = new Vector3(60, -100, 1.0f);
			addCoinText.transform.localPosition = originalPos;
			addCoinText.transform.DOLocalMove(new Vector3(60, 0, 1.0f), 1.2f).SetEase(Ease.Linear);
			addCoinText.DOFade(0,0.6f).SetDelay(0.6f);

			Timer.Schedule (this, 0.9f, () => {
				_ifShowLevelUpReward = false;
			});

		}

		protected override void OnEnable ()
		{
			base.OnEnable ();


			// NextLevel is the event id that BtnNextClicked hands to ShowRewardCoin, so the coin
			// fly leads into GoToNextLevel.
			EventManager.Instance.StartListening (EventID.NextLevel, nextLevelAction);
			// ShowAddCoinAnim goes on to the next level once and clears the level-up reward flag.
			EventManager.Instance.StartListening (EventID.ShowAddCoinAnim, nextLevelAction);
			EventManager.Instance.StartListening (EventID.ShowAddCoinAnim, levelUpCoinFlyEnd);
		}

		protected override void OnDisable ()
		{
			base.OnDisable ();

			EventManager.Instance.StopListening (EventID.ShareLinkFailed, shareLinkFail);
			EventManager.Instance.StopListening (EventID.ShareLinkSuccess, shareLinkSucc);
			EventManager.Instance.StopListening (EventID.ShareLinkSuccess , levelUpCoinFlyEnd);
			EventManager.Instance.StopListening (EventID.NextLevel, nextLevelAction);
			EventManager.Instance.StopListening (EventID.ShowAddCoinAnim, nextLevelAction);
			EventManager.Instance.StopListening (EventID.ShowAddCoinAnim, levelUpCoinFlyEnd);
		}

		// Use this for initialization
		protected override void Start () {
			base.Start ();
			// Gathers the child animators once, at start-up.
			animators = GetComponentsInChildren<Animator> ();
		}



		/// <summary>
		/// Both buttons are disabled so a second click cannot start another scene transition; Show
		/// enables them again.
		/// </summary>
		public void BtnNextClicked(){
			btnLevel.interactable = false;
			btnChapter.interactable = false;

			// The interstitial is requested before navigating, whichever branch follows.
			if (GameAdManager.IsShowInterstitial ())
			{
				ElbeLorAdManager.Instance.ShowInterstitial("GameWin");
			}

			if (!_chapterFinished) {
				
				// currentLevel plus one equal to the level count means the level just played was
				// the chapter's last; for example, level 19 of 20.
				if (PuzzleManager.currentLevel + 1 == GameConfigManager
					.GetLevelCount (PuzzleManager.currentPuzzle, 
						PuzzleManager.currentChapter, 
						ChapterType.Basic)) {
					// Chapter finished list page
						
					GlobalVariables.ShowChapterList = 0;
					SceneTransManager.Instance.TransTo (SceneType.ChapterScene);

				} else {
					// Progress to next level
						
					PuzzleManager.currentLevel++;
					// When the reward coins are shown (every tenth level), loading waits for the
					// coin fly's NextLevel event; otherwise the level loads at once.
					if (coinNode.gameObject.activeSelf) {
						Vector3 levelClearBtnRewardCoinPos = levelClearBtnRewardCoin.transform.position;

						Vector3 topCoinTextPos = coinImg.transform.position;
						TopCanvasManager.Instance.ShowRewardCoin (levelClearBtnRewardCoinPos, 
							topCoinTextPos, 
							0.2f, 
							GeneralConfig.LevelClearReward,
							3, 
							EventID.NextLevel, 
							coinImg.gameObject,
							true);


					} else {

						// The scene is found by parsing the puzzle's name as a SceneType, so the
						// names must match or Enum.Parse throws.
						SceneTransManager.Instance.TransTo ((SceneType)Enum.Parse (typeof(SceneType), PuzzleManager.currentPuzzle.ToString ()));

					}

				}
			} else {
				// Chapter-complete path, marking the chapter as finished for the chapter scene.
				PuzzleManager.finishChapter = true;
				GlobalVariables.ShowChapterList = 2;
				SceneTransManager.Instance.TransTo (SceneType.ChapterScene);
			}
		}

		public void LevelUpCoinFlyEnd(){
			_ifShowLevelUpReward = false;
		}


		/// <summary>
		/// Reached through the NextLevel and ShowAddCoinAnim events.
		/// </summary>
		public void GoToNextLevel(){
			ShowAddCoinAnim ();
		}

		public void DoGoToNextLevel(){
			SceneTransManager.Instance.TransTo ((SceneType)Enum.Parse (typeof(SceneType), PuzzleManager.currentPuzzle.ToString ()));
		}

		/// <summary>
		/// Counts the top coin text up by LevelClearReward over 0.8 s, and loads the next level
		/// when the count finishes.
		/// </summary>
		public void ShowAddCoinAnim(){
			float duration = 0.8f;
			int currentNum = ElbeLor.GameEngine.Common.UserDataManager.Instance.GetService().coin;
			DOTween.To (() => currentNum, x => currentNum = x, currentNum + GeneralConfig.LevelClearReward , duration)
				.SetEase (Ease.Linear).OnUpdate (delegate {
				topCoinText.text = currentNum.ToString();
			}).OnComplete (DoGoToNextLevel);
		}

		public void BtnShareClicked(){
		}

		public void ToggleBtnClick(bool isEnable){
		}

		private void ShareLinkSucc(){
			if (gameObject.activeSelf) {
			} 
		}

		private void ShareLinkFail(){
			ToggleBtnClick (true);
		}

		// Update is called once per frame
		void Update () {

		}
	}
}

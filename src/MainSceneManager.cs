/*
 * Main menu scene manager. Awake binds the main UI singleton, registers itself with
 * SceneTransManager and mutes music according to the user's setting. Start plays the main theme
 * only when the current scene is MAIN. Escape opens the quit dialog unless a dialog is already
 * showing.
 */
using UnityEngine;
using ElbeLor.GameEngine.Common;
using ElbeLor.Pandora.Core.UI;

public class MainSceneManager : BaseSceneManager
{
	protected override void Awake()
	{
		this.sceneUI = MainSceneUIManager.Instance;
		SceneTransManager.Instance.currentSceneManager = this;

		AudioManager.Instance.SetAudioMusicMute(!UserDataManager.Instance.GetService().musicEnabled);
	}

	protected override void Start()
	{
		if(SceneTransManager.Instance.currentScene == Scene.MAIN) 
		{
			AudioManager.Instance.PlayAudioMusic ("main");	
		}
	}

	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("escape clicked");
			if(!DialogManager.Instance.IsDialogShowing())
			{
				AudioManager.Instance.PlayAudioEffect("button_click", false);
				DialogManager.Instance.ShowDialog(DialogType.QuitDlg, true);
			}
		}
	}
}

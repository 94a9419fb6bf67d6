/*
 * Scene manager for the loading scene; it binds its UI to the shared LoadingSceneUIManager
 * instance.
 */
using ElbeLor.GameEngine.Common;
using ElbeLor.Pandora.Core.UI;
using UnityEngine;

namespace ElbeLor.Pandora.Core
{
	public class LoadingSceneManager : BaseSceneManager
	{
		protected override void Awake()
		{
			this.sceneUI = LoadingSceneUIManager.Instance;
		}
	}
}

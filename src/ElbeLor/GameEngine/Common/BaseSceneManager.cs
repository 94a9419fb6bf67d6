using ElbeLor.Pandora.Core.UI;
using UnityEngine;

namespace ElbeLor.GameEngine.Common
{
    /// <summary>
    /// Describe：游戏场景控制基类 
    /// </summary>
    public class BaseSceneManager : MonoBehaviour
    {
        #region 数据设置

        /// <summary>
        /// UI管理
        /// </summary>
        public BaseUIManager sceneUI;

        #endregion

        #region 系统回调

        /// <summary>
        /// 脚本初始化
        /// 注：这个方法会尽量早调用
        /// </summary>
        protected virtual void Awake() { }

        /// <summary>
        /// 脚本初始化
        /// </summary>
        protected virtual void Start() {}

        /// <summary>
        /// 激活游戏对象
        /// </summary>
        protected virtual void OnEnable()
        {
            //显示场景UI
            sceneUI.ShowUI();
        }

        /// <summary>
        /// 禁用游戏对象
        /// 注：同时由此调用场景UI的关闭
        /// </summary>
        protected virtual void OnDisable()
        {
            // Overrides that skip base.OnDisable leave the UI shown. Unity's == also treats a
            // destroyed UI object as null here.
            if (sceneUI != null)
            {
                //隐藏场景UI
                sceneUI.HideUI();
            }
        }

        /// <summary>
        /// App暂停处理
        /// </summary>
        protected virtual void OnApplicationPause(bool isPause)
        {
            // Unity sends this to every active MonoBehaviour, so each active scene manager
            // forwards it once.
            ApplicationManager.ProcessApplicationPause(isPause);
        }

        /// <summary>
        /// App结束处理
        /// </summary>
        protected virtual void OnApplicationQuit()
        {
            // Same per-instance forwarding on quit.
            ApplicationManager.ProcessApplicationQuit();
        }

        #endregion
    }
}

/*
 * UI manager of the loading scene. It only exposes the most recently awakened instance as
 * Instance.
 */
namespace ElbeLor.Pandora.Core.UI
{
    public class LoadingSceneUIManager : BaseUIManager
    {
        private static LoadingSceneUIManager instance;

        public static LoadingSceneUIManager Instance
        {
            get { return instance; }
        }

        protected override void Awake()
        {
            base.Awake();
            instance = this;
        }
    }
}

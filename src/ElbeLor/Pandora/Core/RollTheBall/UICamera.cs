/*
 * Exposes the most recently awakened UICamera through a static instance field.
 */
namespace ElbeLor.Pandora.Core.RollTheBall
{
    public class UICamera : CCamera
    {
        public static UICamera instance;

        protected override void Awake()
        {
            // Assigned before the base Awake runs.
            instance = this;
            base.Awake();
        }
    }
}

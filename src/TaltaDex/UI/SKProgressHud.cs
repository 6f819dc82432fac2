namespace TaltaDex.UI
{
    /// <summary>
    /// The shared progress indicator. This base only keeps its state; a platform subclass sets
    /// SharedInstance and draws it on the context (an Android activity) it is given.
    /// </summary>
    public class SKProgressHud
    {
        public static SKProgressHud SharedInstance { get; protected set; } = new SKProgressHud();

        public bool isVisible { get; protected set; }
        protected object context;

        public virtual void Show(bool animated)
        {
            isVisible = true;
        }

        public virtual void Hide(bool animated)
        {
            isVisible = false;
        }

        public virtual void ChangeContext(object context)
        {
            this.context = context;
        }
    }
}

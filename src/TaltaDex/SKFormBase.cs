namespace TaltaDex
{
	/// <summary>
	/// Form holding one bean, for edit/insert pages.
	/// </summary>
	public interface SKFormInterface
	{
		void copyValue(SKFormInterface copy);
		SKBeanInterface getItem();
		void setItem(SKBeanInterface item);
	}

	public abstract class SKFormBase : SKFormInterface
	{
		public abstract void copyValue(SKFormInterface copy);
		public abstract SKBeanInterface getItem();
		public abstract void setItem(SKBeanInterface item);
	}
}

namespace TaltaDex
{
	/// <summary>
	/// Form wrapper around one Cms_config record, which starts out empty.
	/// </summary>
	public class Cms_config_form : SKFormBase, SKFormInterface
	{
		protected Cms_config cms_config = new Cms_config();

		public Cms_config_form()
		{
		}

		public override void copyValue(SKFormInterface copy)
		{
			cms_config.copyValue(copy.getItem());
		}

		public override SKBeanInterface getItem()
		{
			return cms_config;
		}

		public override void setItem(SKBeanInterface item)
		{
			cms_config = (Cms_config)item;
		}

		public Cms_config getCms_config()
		{
			return cms_config;
		}
	}
}

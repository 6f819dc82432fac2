namespace TaltaDex
{
	/// <summary>
	/// Form wrapper around one Dms_links record, which starts out empty.
	/// </summary>
	public class Dms_links_form: SKFormBase, SKFormInterface
	{
		protected Dms_links dms_links=new Dms_links();

		public Dms_links_form()
		{
		}
		
		/// <summary>
		/// The values of the record the other form holds are copied into the held record.
		/// </summary>
		public override void copyValue(SKFormInterface copy)
		{
			Dms_links copyWork=(Dms_links)copy.getItem();
			dms_links.copyValue(copyWork);
		}
		
		public override SKBeanInterface getItem()
		{
			return dms_links;
		}
		/// <summary>
		/// Holds the given object itself, so later changes to it show through the form.
		/// </summary>
		public override void setItem(SKBeanInterface item)
		{
			dms_links = (Dms_links) item;
		}

		public Dms_links getDms_links()
		{
			return dms_links;
		}

		
	}

}

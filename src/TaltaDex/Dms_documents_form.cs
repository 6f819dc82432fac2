namespace TaltaDex
{
	/// <summary>
	/// Form wrapper around one Dms_documents record, which starts out as a new, empty record.
	/// </summary>
	public class Dms_documents_form: SKFormBase, SKFormInterface
	{
		protected Dms_documents dms_documents=new Dms_documents();

		public Dms_documents_form()
		{
		}
		
		/// <summary>
		/// The values of the record the other form holds are copied into the held record rather
		/// than replacing it.
		/// </summary>
		public override void copyValue(SKFormInterface copy)
		{
			Dms_documents copyWork=(Dms_documents)copy.getItem();
			dms_documents.copyValue(copyWork);
		}
		
		public override SKBeanInterface getItem()
		{
			return dms_documents;
		}
		/// <summary>
		/// Replaces the held record with the given object itself, not a copy.
		/// </summary>
		public override void setItem(SKBeanInterface item)
		{
			dms_documents = (Dms_documents) item;
		}

		public Dms_documents getDms_documents()
		{
			return dms_documents;
		}

		
	}

}

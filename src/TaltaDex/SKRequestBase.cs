namespace TaltaDex
{
	/// <summary>
	/// Request to the server: the command and the server action class (path and name) that
	/// answers it, with the item, form and key it carries.
	/// </summary>
	public interface SKRequestInterface
	{
		void setItemTable(SKBeanInterface item);
		void setForm(SKFormInterface item);
		void setPkey(SKPkeyInterface o);
		SKResponseInterface getResponseInterface();
	}

	public abstract class SKRequestBase : SKRequestInterface
	{
		protected string command;
		protected string class_name;
		protected string class_path;

		public void setClass_name(string class_name)
		{
			this.class_name = class_name;
		}

		public void setClass_path(string class_path)
		{
			this.class_path = class_path;
		}

		public abstract void setItemTable(SKBeanInterface item);
		public abstract void setForm(SKFormInterface item);
		public abstract void setPkey(SKPkeyInterface o);
		public abstract SKResponseInterface getResponseInterface();
	}

	/// <summary>
	/// Reply of the server to a request.
	/// </summary>
	public interface SKResponseInterface
	{
	}

	public class SKResponseBase : SKResponseInterface
	{
	}
}

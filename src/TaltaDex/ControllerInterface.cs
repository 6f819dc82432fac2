/*
 * Empty marker interfaces: list and detail controllers share ControllerInterface.
 */
namespace TaltaDex
{
	public interface ControllerInterface
	{
	}

	public interface ListControllerInterface : ControllerInterface
	{
	}

	public interface DetailControllerInterface : ControllerInterface
	{
	}

	public interface DatasourceInterface
	{
	}
}

/*
 * Empty base controller tying subclasses to ControllerInterface, with no state.
 */
namespace TaltaDex 
{			
	public class ControllerBase: ControllerInterface 
    {
        public ControllerBase() 
        {			
		}
    }
}

/*
 * Empty controller base joining ControllerBase with DetailControllerInterface; adds no members.
 */
namespace TaltaDex
{
    public class DetailControllerBase : ControllerBase, DetailControllerInterface
    {
        public DetailControllerBase()
        {
        }


    }
}

/*
 * Empty controller base joining ControllerBase with ListControllerInterface; adds no members.
 */
namespace TaltaDex
{
    public class ListControllerBase : ControllerBase, ListControllerInterface
    {

        public ListControllerBase()
        {
        }
    }
}

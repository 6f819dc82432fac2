/*
 * Progress HUD styles, with the undetermined type as the zero default.
 */
namespace TaltaDex.UI
{
    public enum SKProgressHudType
    {
        SKProgressHudTypeUndetermined = 0,
        SKProgressHudCircle = 1,
        SKProgressHudLine = 2,
    }
}

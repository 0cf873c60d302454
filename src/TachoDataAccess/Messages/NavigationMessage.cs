/*
 * Carries the WindowType to navigate to, fixed at construction by the private setter.
 */
using TachoDataAccess.Enums;

namespace TachoDataAccess.Messages
{
    public class NavigationMessage
    {
        public NavigationMessage(WindowType state)
        {
            StateName = state;
        }
        public WindowType StateName { get; private set; }
    }
}

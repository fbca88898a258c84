// Stand-in for the eeGames Widget plugin (UI panel manager), a small replacement: pushed panels are kept on a stack.
using System.Collections.Generic;
using EngineStandIn;

namespace eeGames.Widget
{
    public enum WidgetName { ShopPanel }

    public class WidgetManager
    {
        static WidgetManager instance;

        public Stack<WidgetName> stack = new Stack<WidgetName>();

        public static WidgetManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new WidgetManager();
                    Host.Resetting += Clear;
                }
                return instance;
            }
        }

        public void Push (WidgetName widgetName, bool hidePrevious, bool disablePrevious, bool animate, bool isPopup)
        {
            stack.Push(widgetName);
        }

        static void Clear ()
        {
            instance = null;
            Host.Resetting -= Clear;
        }
    }
}

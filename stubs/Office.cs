// Stand-in for the Office core and Outlook object models (Office.dll and
// Microsoft.Office.Interop.Outlook), which are not served here: compile-only declarations of the
// types and members that the add-in calls, with no behaviour. Outlook is a host program and is not
// rebuilt.
namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0 }
    public enum MsoAutoShapeType { msoShapeRectangle = 1, msoShapeRightArrow = 33 }
    public enum MsoZOrderCmd { msoBringToFront = 0, msoSendToBack = 1 }
}

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0 }

    public interface _Application
    {
        object CreateItem(OlItemType ItemType);
    }

    public interface Application : _Application { }
}

// Stand-in for the Excel object model (Microsoft.Office.Interop.Excel), which is not served here:
// compile-only declarations of the types and members that the add-in calls, with no behaviour.
// Excel is the host program and is not rebuilt.
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlReferenceStyle { xlR1C1 = -4150, xlA1 = 1 }
    public enum XlSheetVisibility { xlSheetVeryHidden = 2, xlSheetHidden = 0, xlSheetVisible = -1 }
    public enum XlFixedFormatType { xlTypePDF = 0, xlTypeXPS = 1 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }
    /// <summary>
    /// Holds only three of Excel's file formats; the values given match Excel's.
    /// </summary>
    public enum XlFileFormat { xlWorkbookNormal = -4143, xlOpenXMLWorkbook = 51, xlOpenXMLWorkbookMacroEnabled = 52 }
    public enum XlPlacement { xlMoveAndSize = 1, xlMove = 2, xlFreeFloating = 3 }

    public delegate void AppEvents_SheetSelectionChangeEventHandler(object Sh, Range Target);

    public interface AppEvents_Event
    {
        event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
    }

    public interface _Application
    {
        Workbook ActiveWorkbook { get; }
        object ActiveSheet { get; }
        Window ActiveWindow { get; }
        object Selection { get; }
        Workbooks Workbooks { get; }
        Sheets Worksheets { get; }
        bool Visible { get; set; }
        int Hwnd { get; }
    }

    public interface Application : _Application, AppEvents_Event { }

    public interface Workbooks : IEnumerable
    {
        int Count { get; }
        Workbook this[object Index] { get; }
        /// <summary>
        /// Takes only the first five of the real Workbooks.Open's optional parameters, so a call
        /// that names a later one, such as Editable, does not compile against this stub.
        /// </summary>
        Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null);
    }

    public interface _Workbook
    {
        Application Application { get; }
        string Name { get; }
        string FullName { get; }
        bool IsAddin { get; }
        Sheets Sheets { get; }
        Sheets Worksheets { get; }
        Windows Windows { get; }
        void Activate();
        void Save();
        void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local);
        void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
        void ExportAsFixedFormat(XlFixedFormatType Type, object Filename, object Quality, object IncludeDocProperties,
            object IgnorePrintAreas, object From, object To, object OpenAfterPublish, object FixedFormatExtClassPtr);
    }

    public interface Workbook : _Workbook { }

    public interface Sheets : IEnumerable
    {
        int Count { get; }
        object this[object Index] { get; }
    }

    public interface Windows : IEnumerable
    {
        int Count { get; }
        Window this[object Index] { get; }
    }

    public interface Window
    {
        bool Visible { get; set; }
        int ScrollRow { get; set; }
        int ScrollColumn { get; set; }
    }

    /// <summary>Lets the call sites write <c>worksheet.Range[address]</c> as they do with the real interop.</summary>
    public interface RangeIndexer
    {
        Range this[object Cell1, object Cell2 = null] { get; }
    }

    /// <summary>Lets the call sites write <c>range.Address[false, false, XlReferenceStyle.xlA1]</c>.</summary>
    public interface AddressIndexer
    {
        string this[object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1] { get; }
    }

    public interface _Worksheet
    {
        string Name { get; set; }
        object Parent { get; }
        XlSheetVisibility Visible { get; set; }
        RangeIndexer Range { get; }
        Range UsedRange { get; }
        ListObjects ListObjects { get; }
        Hyperlinks Hyperlinks { get; }
        Shapes Shapes { get; }
        void Activate();
        void Copy(object Before = null, object After = null);
        void ExportAsFixedFormat(XlFixedFormatType Type, object Filename, object Quality, object IncludeDocProperties,
            object IgnorePrintAreas, object From, object To, object OpenAfterPublish, object FixedFormatExtClassPtr);
    }

    public interface Worksheet : _Worksheet { }

    public interface Range : IEnumerable
    {
        Range this[object RowIndex, object ColumnIndex = null] { get; }
        AddressIndexer Address { get; }
        string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1,
            object External = null, object RelativeTo = null);
        Worksheet Worksheet { get; }
        ListObject ListObject { get; }
        Range CurrentRegion { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range Cells { get; }
        int Count { get; }
        object CountLarge { get; }
        int Row { get; }
        int Column { get; }
        object Value { get; set; }
        object Value2 { get; set; }
        object Left { get; }
        object Top { get; }
        object Width { get; }
        object Height { get; }
        object Select();
        object ExportAsFixedFormat(XlFixedFormatType Type, object Filename, object Quality, object IncludeDocProperties,
            object IgnorePrintAreas, object From, object To, object OpenAfterPublish, object FixedFormatExtClassPtr);
    }

    public interface ListObjects : IEnumerable
    {
        int Count { get; }
        ListObject this[object Index] { get; }
    }

    public interface ListObject
    {
        string Name { get; }
        Range HeaderRowRange { get; }
        Range Range { get; }
    }

    public interface Hyperlinks
    {
        object Add(object Anchor, string Address, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null);
    }

    public interface Shapes
    {
        Shape AddShape(Microsoft.Office.Core.MsoAutoShapeType Type, float Left, float Top, float Width, float Height);
    }

    public interface Shape
    {
        FillFormat Fill { get; }
        LineFormat Line { get; }
        XlPlacement Placement { get; set; }
        void ZOrder(Microsoft.Office.Core.MsoZOrderCmd ZOrderCmd);
        void Delete();
    }

    public interface FillFormat
    {
        ColorFormat ForeColor { get; }
    }

    public interface ColorFormat
    {
        int RGB { get; set; }
    }

    public interface LineFormat
    {
        Microsoft.Office.Core.MsoTriState Visible { get; set; }
    }
}

namespace Tb.ControlExt.DataGridExt.Classes
{
    /// <summary>
    /// The saved layout of one column of a TbDataGrid. ColViName is the column's field
    /// (ColInfoAttach.Field); a Width of 0 means the column keeps the width it was given.
    /// </summary>
    public class ColumnInformation
    {
        public string ColViName { get; set; }
        public int DisplayIndex { get; set; }
        public double Width { get; set; }
        public bool IsVisible { get; set; }
    }
}

/*
 * Describes a grid column's name, caption, width, freezing, alignment, data type and visibility;
 * the one-argument form makes a hidden column. GetNames turns an array of these into the
 * comma-separated field list for a query, leaving out Image-typed columns.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace System.BOI.Forms
{
    /// <summary>
    /// 表格列的样式；只给名称时为隐藏列.
    /// </summary>
    public class ColumnStyles
    {
        public string Name;
        public string Caption;
        public int Width;
        public bool Frozen;
        public DataGridViewContentAlignment Alignment;
        public Type DataType;
        public bool Visible;

        public ColumnStyles(string name)
        {
            Name = name;
            Caption = name;
            Visible = false;
        }

        public ColumnStyles(string name, string caption, int width, bool frozen = false,
            DataGridViewContentAlignment Alignment = DataGridViewContentAlignment.MiddleLeft, Type DataType = null)
        {
            Name = name;
            // A null caption falls back to the column name.
            Caption = caption ?? name;
            Width = width;
            Frozen = frozen;
            this.Alignment = Alignment;
            this.DataType = DataType;
            Visible = true;
        }

        /// <summary>
        /// 数据字段的逗号列表（用于select），不含图片等非数据列.
        /// </summary>
        public static string GetNames(ColumnStyles[] styles)
        {
            List<string> names = new List<string>();
            foreach (ColumnStyles style in styles)
            {
                // Only columns typed as Image are excluded; hidden and untyped columns stay in.
                // For example, id, photo (Image) and title give "id,title".
                if (style.DataType != typeof(Image)) names.Add(style.Name);
            }
            return string.Join(",", names.ToArray());
        }
    }
}

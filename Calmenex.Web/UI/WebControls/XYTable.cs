/*
 * Builds an HTML table whose row headers and column headers are trees, then fills its data cells
 * from cell objects. BindScheme takes both header trees once, measures their depths, writes the
 * column header rows with their spans, and then writes the data rows. It records every data TD in
 * row-major order in _ViewCells. BindCellData walks that list and copies each cell object's HTML,
 * tips, colors, styles and attributes onto the matching TD, or resets the TD to an empty cell for
 * null. The static FillTable helpers do both steps, from name arrays or header trees plus a
 * dictionary keyed by row and column text. RenderContents writes the built table inside a span, or
 * a sample table in design mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Drawing;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace Calmenex.Web.UI.WebControls
{
    /// <summary>
    /// 两个横轴维度和纵轴维度的生成数据表格服务器控件
    /// </summary>
    public class XYTable : WebControl, INamingContainer
    {
        #region 子类声明
        /// <summary>
        /// XYTable用于组织行列数据的储存列表中的键
        /// </summary>
        public struct XYTableCellKey
        {
            /// <summary>
            /// 行名
            /// </summary>
            public string RowName;
            /// <summary>
            /// 列名
            /// </summary>
            public string ColumnName;
            /// <summary>
            /// 构造一个行列键值
            /// </summary>
            /// <param name="rowName"></param>
            /// <param name="columnName"></param>
            public XYTableCellKey(string rowName, string columnName)
            {
                // The key is a struct holding only these two strings, so the default value
                // equality makes two keys built from equal row and column texts find the same
                // dictionary entry, even when they are separate instances.
                RowName = rowName;
                ColumnName = columnName;
            }
        }
        /// <summary>
        /// 表格列的通用实现
        /// </summary>
        public class XYTableCell : IXYTableCell
        {
            /// <summary>
            /// 构造描述单元样式的XYTableCell
            /// </summary>
            /// <param name="viewHTML">要显示在单元格中的HTML内容</param>
            /// <param name="viewBackGroundColor">CSS格式的颜色标识，如:#ffffff</param>
            /// <param name="viewFontColor">CSS格式的颜色标识，如:#ffffff</param>
            /// <param name="viewTypeTag">向客户端script透露单元格类型参数，它将被应用到XYTable类型CSS的类选择器中，(如class="DataCell_{viewTypeTag}")</param>
            /// <param name="viewTips">鼠标移上单元之后的悬浮文本信息</param>
            public XYTableCell(string viewHTML, string viewBackGroundColor, string viewFontColor, string viewTypeTag, string viewTips)
            {
                // All values are stored as given. BindCellData later writes ViewTypeTag into the
                // class "DataCell_" + tag, and it skips a color whose string is null or empty, so
                // that style stays unset on the TD.
                _ViewFontColor = viewFontColor;
                _ViewBackGroundColor = viewBackGroundColor;
                _ViewHTML = viewHTML;
                _ViewTips = viewTips;
                _ViewTypeTag = viewTypeTag;
            }
            /// <summary>
            /// 构造描述单元样式的XYTableCell
            /// </summary>
            /// <param name="viewHTML">要显示在单元格中的HTML内容</param>
            /// <param name="viewBackGroundColor">CSS格式的颜色标识，如:#ffffff</param>
            /// <param name="viewFontColor">CSS格式的颜色标识，如:#ffffff</param>
            public XYTableCell(string viewHTML, string viewBackGroundColor, string viewFontColor)
            {
                _ViewFontColor = viewFontColor;
                _ViewBackGroundColor = viewBackGroundColor;
                _ViewHTML = viewHTML;
                // This shorter constructor reuses the displayed HTML as the hover tip.
                _ViewTips = viewHTML;
                // The tag is derived from the content, so cells with equal text share one CSS
                // class. For example, viewHTML "5" gives the tag "Type_5" and the final class
                // "DataCell_Type_5".
                _ViewTypeTag = "Type_" + viewHTML;//默认的TypeTag由viewHTML决定
            }
            /// <summary>
            /// 快速向XYTable填充不同样式类型的的单元格，允许某行列交叉的模块不设定样式，如果该交叉模块不应该显示内容，也可以不设定样式
            /// </summary>
            /// <param name="xyTable">要填充数据的XYTable实例</param>
            /// <param name="rowNames">表格的Row名称数组,将对应生成行的HTML内容</param>
            /// <param name="columnNames">表格的Column名称数组，将对应生成的列的HTML内容</param>
            /// <param name="cellDictionary">一个详细指定表格各单元样式的字典实例</param>
            public static void FillTable(XYTable xyTable, string[] rowNames, string[] columnNames, Dictionary<XYTableCellKey, IXYTableCell> cellDictionary)
            {
                //根据需要生成的维度数组得到行列特征数组
                xyTable.BindScheme(XYTableRow.CreateList(rowNames), XYTableColumn.CreateList(columnNames));
                // BindScheme must run before the cells are gathered, because BindCellData writes
                // into the TDs that BindScheme records. It throws if this XYTable was already
                // bound or if either array is empty.
                int columnWidth = columnNames.Length;
                int rowWidth = rowNames.Length;
                // Cells are collected row by row, the same order in which CreateOneRowDataCells
                // fills _ViewCells. With 2 rows and 3 columns, list index 4 is row 1, column 1.
                List<IXYTableCell> cells = new List<IXYTableCell>(columnWidth * rowWidth);
                for (int r = 0; r < rowWidth; r++)//外行列,它的测试顺序代表着在外层衍化显示
                {
                    string rowName = rowNames[r];
                    for (int c = 0; c < columnWidth; c++)//内行列
                    {
                        string columnName = columnNames[c];
                        // Lookup is by text. If a name repeats in an array, every cell under that
                        // name gets the same dictionary entry.
                        XYTableCellKey key = new XYTableCellKey(rowName, columnName);
                        // A pair missing from the dictionary adds null, which BindCellData shows
                        // as an empty "DataCell_Empty" cell.
                        if (cellDictionary.ContainsKey(key))
                        {
                            cells.Add(cellDictionary[key]);//向cells添加一条信息包
                        }
                        else cells.Add(null);//向cells添加一个empty包
                    }
                }
                // The list length equals rows × columns, which is exactly the number of data TDs
                // BindScheme created for flat headers.
                xyTable.BindCellData(cells);
            }
            /// <summary>
            /// 以多层次的rows和columns为基础快速向XYTable填充不同样式类型的的单元格，每层次的各自的子层次部分将组成最终数据表的最内侧行列(即最里面一层的的行和列构成xyTable的行和列)
            /// </summary>
            /// <param name="xyTable">要填充数据的XYTable实例</param>
            /// <param name="rows">最外侧的行，他们的子部分会自动参与到后序的行构成中，允许子行不携带任何单元格数据，只是作为一个行层头标识</param>
            /// <param name="columns">最外侧的列，他们的子部分会自动参与到后续的列构成中，允许子列不携带任何单元格数据，只是作为一个列层头标识</param>
            /// <param name="cellDictionary">一个详细指定表格各单元样式的字典实例</param>
            public static void FillTable(XYTable xyTable, List<IXYTableRow> rows, List<IXYTableColumn> columns, Dictionary<XYTableCellKey, IXYTableCell> cellDictionary)
            {
                // The hierarchical variant keys cells only by the text of the leaf headers, not by
                // the path of parent headers above them.
                List<string> targetColumns = new List<string>();
                List<string> targetRows = new List<string>();
                // Leaves come back in depth-first order. That matches the top-to-bottom order of
                // data rows and the left-to-right order of data columns that BindScheme produces,
                // so index i in cells lands on the right TD.
                List<IXYTableRow> lastDepthRows = XYTableRow.SplitLastDepthRows(rows);
                List<IXYTableColumn> lastDepthColumns = XYTableColumn.SplitLastDepthColumns(columns);
                foreach (IXYTableRow r in lastDepthRows)
                {
                    // Keys use ViewHTML, so two leaves with identical text under different parents
                    // both receive the same dictionary cell.
                    targetRows.Add(r.ViewHTML);
                }
                foreach (IXYTableColumn c in lastDepthColumns)
                {
                    targetColumns.Add(c.ViewHTML);
                }
                string[] columnNames = targetColumns.ToArray(), rowNames = targetRows.ToArray();
                // The full trees are bound, not only the leaves, so parent headers get their row
                // and column spans. The leaf lists above are used only to build keys.
                xyTable.BindScheme(rows, columns);
                int columnWidth = columnNames.Length;
                int rowWidth = rowNames.Length;
                // Filled row-major exactly as in the flat overload. A parent row with no leaf
                // descendants still counts as a leaf in both walks, so the counts stay aligned.
                List<IXYTableCell> cells = new List<IXYTableCell>(columnWidth * rowWidth);
                for (int r = 0; r < rowWidth; r++)//外行列,它的测试顺序代表着在外层衍化显示
                {
                    string rowName = rowNames[r];
                    for (int c = 0; c < columnWidth; c++)//内行列
                    {
                        string columnName = columnNames[c];
                        XYTableCellKey key = new XYTableCellKey(rowName, columnName);
                        if (cellDictionary.ContainsKey(key))
                        {
                            cells.Add(cellDictionary[key]);//向cells添加一条信息包
                        }
                        else cells.Add(null);//向cells添加一个empty包
                    }
                }
                // Binding the data is the second and last step. It can be repeated later with a
                // new list without rebuilding the scheme.
                xyTable.BindCellData(cells);
            }
            #region IXYTableCell 成员
            /// <summary>
            /// 单元格的文字颜色
            /// </summary>
            public string ViewFontColor
            {
                get
                {
                    return _ViewFontColor;
                }
                set
                {
                    this._ViewFontColor = value;
                }
            }
            /// <summary>
            /// 单元格的背景颜色
            /// </summary>
            public string ViewBackGroundColor
            {
                get
                {
                    return _ViewBackGroundColor;
                }
                set
                {
                    this._ViewBackGroundColor = value;
                }
            }
            /// <summary>
            /// 提供给客户端样式表面可识别的别名标识，以将内容单元和自定义CSS联系起来
            /// </summary>
            public string ViewTypeTag
            {
                get
                {
                    return _ViewTypeTag;
                }
                set
                {
                    _ViewTypeTag = value;
                }
            }
            /// <summary>
            /// 单元格的提示文字，鼠标移过单元格时出现
            /// </summary>
            public string ViewTips
            {
                get
                {
                    return _ViewTips;
                }
                set
                {
                    _ViewTips = value;
                }
            }
            /// <summary>
            /// 内容单元要显示的内容的HTML
            /// </summary>
            public string ViewHTML
            {
                get
                {
                    return _ViewHTML;
                }
                set
                {
                    _ViewHTML = value;
                }
            }
            /// <summary>
            /// 如果此表格是通过程序自动绑定数据进入的，应该保持_CellStyles中的内容为空
            /// </summary>
            public Dictionary<string, string> CellStyles
            {
                get
                {
                    // This returns the live dictionary, so callers add entries to it directly.
                    // BindCellData copies each entry into the TD's inline style before applying
                    // the background and font colors.
                    return _CellStyles;
                }
            }
            /// <summary>
            /// 如果此表格是通过程序自动绑定数据进入的，应该保持_CellAttributes中的内容为空
            /// </summary>
            public Dictionary<string, string> CellAttributes
            {
                get
                {
                    // Entries are copied onto the TD before BindCellData sets "title" and "class".
                    // Any "title" or "class" entry here is therefore overwritten by ViewTips and
                    // ViewTypeTag.
                    return _CellAttributes;
                }
            }
            #endregion
            /// <summary>
            /// 单元格内的文字颜色
            /// </summary>
            protected string _ViewFontColor;
            /// <summary>
            /// 单元格的背景颜色
            /// </summary>
            protected string _ViewBackGroundColor;
            /// <summary>
            /// 提供给客户端样式表面可识别的别名标识，以将内容单元和自定义CSS联系起来
            /// </summary>
            protected string _ViewTypeTag;
            /// <summary>
            /// 单元格的提示文字，鼠标移过单元格时出现
            /// </summary>
            protected string _ViewTips;
            /// <summary>
            /// 内容单元要显示的内容的HTML
            /// </summary>
            protected string _ViewHTML;
            /// <summary>
            /// 内容单元要显示内容的实际样式列表
            /// </summary>
            protected Dictionary<string, string> _CellStyles = new Dictionary<string, string>();
            /// <summary>
            /// 内容单元要显示内容的实际标签属性列表
            /// </summary>
            protected Dictionary<string, string> _CellAttributes = new Dictionary<string, string>();
        }
        /// <summary>
        /// 用于XYTable描绘行列头的基类
        /// </summary>
        public class XYTableHeader : IXYTableHeader
        {
            #region 构造函数
            /// <summary>
            /// 构造一个未指定InnerHtml的XYTableHeader
            /// </summary>
            public XYTableHeader()
            {
            }
            /// <summary>
            /// 构造一个为标志InnerHPML的XYTableHeader
            /// </summary>
            /// <param name="viewHTML"></param>
            public XYTableHeader(string viewHTML)
            {
                _ViewHTML = viewHTML;
            }
            #endregion
            #region IXYTableHeader 成员
            /// <summary>
            /// 作用同RequireScheme中的InnerHtml
            /// </summary>
            public string ViewHTML
            {
                get
                {
                    return _ViewHTML;
                }
                set
                {
                    _ViewHTML = value;
                }
            }
            #endregion
            /// <summary>
            /// 作用同RequireScheme中的_InnerHtml
            /// </summary>
            protected string _ViewHTML;
        }
        /// <summary>
        /// 用于XYTable行头的通用实现
        /// </summary>
        public class XYTableRow : XYTableHeader, IXYTableRow
        {
            #region 构造函数
            /// <summary>
            /// 使用指定的viewHTML标识构描绘头信息初始化
            /// </summary>
            /// <param name="viewHTML">描绘头信息</param>
            public XYTableRow(string viewHTML)
            {
                // Init is virtual and called from the constructor. An override in a subclass runs
                // before that subclass's constructor body, although field initializers like
                // _ViewChilds have already run.
                Init(viewHTML);
            }
            /// <summary>
            /// 使用指定的viewHTML标识构描绘头信息和指定的子OrgHeader初始化
            /// </summary>
            /// <param name="viewHTML">描绘头信息</param>
            /// <param name="childViewHTMLs">子头信息</param>
            public XYTableRow(string viewHTML, string[] childViewHTMLs)
            {
                Init(viewHTML, childViewHTMLs);
            }
            #endregion
            #region 虚方法
            /// <summary>
            /// 使用指定的viewHTML标识构描绘头信息初始化
            /// </summary>
            /// <param name="viewHTML">描绘头信息</param>
            protected virtual void Init(string viewHTML)
            {
                _ViewHTML = viewHTML;
            }
            /// <summary>
            /// 应用指定的参数进行初始化
            /// </summary>
            /// <param name="viewHTML">InnterHtml</param>
            /// <param name="childViewHTMLs">子InnerHtml</param>
            protected virtual void Init(string viewHTML, string[] childViewHTMLs)
            {
                // Children made here are leaves with empty child lists, so this constructor builds
                // at most two levels. Deeper trees are built with AddChild.
                _ViewHTML = viewHTML;
                foreach (string childViewHtml in childViewHTMLs)
                {
                    // Passing an empty array keeps the child's ViewChilds non-null and empty,
                    // which is how SplitLastDepthRows and ReadRowsDepth recognise a leaf.
                    _ViewChilds.Add(new XYTableRow(childViewHtml, new string[] { }));
                }
            }
            /// <summary>
            /// The initializer runs before any constructor body, so the list already exists when
            /// Init adds to it.
            /// </summary>
            private List<IXYTableRow> _ViewChilds = new List<IXYTableRow>();
            #endregion
            #region 公开方法
            /// <summary>
            /// 向其子行树中添加一个头
            /// </summary>
            /// <param name="child">要添加的子行头</param>
            /// <returns></returns>
            public virtual void AddChild(IXYTableRow child)
            {
                // No check for cycles is made here. A cycle only surfaces at bind time, when
                // ReadRowsDepth counts past MaxRowDepth and throws.
                _ViewChilds.Add(child);
            }
            #endregion
            #region 子类属性
            /// <summary>
            /// 获取行头的子行头列表
            /// </summary>
            /// <returns></returns>
            public List<IXYTableRow> ViewChilds
            {
                get
                {
                    // This is the live list. The table is built entirely inside BindScheme, so
                    // later changes to it do not affect an already bound table.
                    return _ViewChilds;
                }
            }
            #endregion
            #region 静态帮助方法
            /// <summary>
            /// 使用指定的array构建一组XYTableRow
            /// </summary>
            /// <param name="rowNameArray"></param>
            /// <returns></returns>
            public static List<IXYTableRow> CreateList(string[] rowNameArray)
            {
                // Each name becomes a one-level leaf row, so the resulting tree has depth 1.
                List<IXYTableRow> list = new List<IXYTableRow>(rowNameArray.Length);
                foreach (string rowName in rowNameArray)
                {
                    list.Add(new XYTableRow(rowName, new string[] {}));
                }
                return list;
            }
            /// <summary>
            /// 在指定行头树中收集最后一层次的行头(即:它们没有子行头)并返回一个包含它们的列表
            /// </summary>
            /// <param name="rows"></param>
            /// <returns></returns>
            public static List<IXYTableRow> SplitLastDepthRows(List<IXYTableRow> rows)
            {
                // This public wrapper starts the recursive collection with a fresh list.
                List<IXYTableRow> targetList = new List<IXYTableRow>();
                SplitLastDepthRows(rows, ref targetList);
                return targetList;
            }
            /// <summary>
            /// 在指定的rows行头树中收集最后一层次的行头(即:它们没有子行头)并将它们放到输出部分targetList
            /// </summary>
            /// <param name="rows"></param>
            /// <param name="targetList"></param>
            public static void SplitLastDepthRows(List<IXYTableRow> rows, ref List<IXYTableRow> targetList)
            {
                // The walk is depth-first and keeps input order. For 行A[AA,AB] and 行B[BA] it
                // yields AA, AB, BA. A node with children is never itself included.
                foreach (IXYTableRow rowOrgHeader in rows)
                {
                    if (rowOrgHeader.ViewChilds.Count == 0)//已达最后一个层次了
                    {
                        targetList.Add(rowOrgHeader);
                    }
                    else
                    {
                        //这是一个容器行
                        SplitLastDepthRows(rowOrgHeader.ViewChilds, ref targetList);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// 用于XYTable列头的通用实现
        /// </summary>
        public class XYTableColumn : XYTableHeader, IXYTableColumn
        {
            #region 构造函数
            /// <summary>
            /// 使用指定的viewHTML标识构描绘头信息初始化
            /// </summary>
            /// <param name="viewHTML">描绘头信息</param>
            public XYTableColumn(string viewHTML)
            {
                // This mirrors XYTableRow: it is the same construction for column headers.
                Init(viewHTML);
            }
            /// <summary>
            /// 使用指定的viewHTML标识构描绘头信息和指定的子OrgHeader初始化
            /// </summary>
            /// <param name="viewHTML">描绘头信息</param>
            /// <param name="childViewHTMLs">子头信息</param>
            public XYTableColumn(string viewHTML, string[] childViewHTMLs)
            {
                // As with rows, children given here become leaves, and deeper levels need
                // AddChild.
                Init(viewHTML, childViewHTMLs);
            }
            #endregion
            #region 虚方法
            /// <summary>
            /// 使用指定的viewHTML标识构描绘头信息初始化
            /// </summary>
            /// <param name="viewHTML">描绘头信息</param>
            protected virtual void Init(string viewHTML)
            {
                _ViewHTML = viewHTML;
            }
            /// <summary>
            /// 应用指定的参数进行初始化
            /// </summary>
            /// <param name="viewHTML">InnterHtml</param>
            /// <param name="childViewHTMLs">子InnerHtml</param>
            protected virtual void Init(string viewHTML, string[] childViewHTMLs)
            {
                _ViewHTML = viewHTML;
                foreach (string childViewHtml in childViewHTMLs)
                {
                    // The empty array gives each child an empty, non-null child list, which marks
                    // it as a leaf column.
                    _ViewChilds.Add(new XYTableColumn(childViewHtml, new string[] { }));
                }
            }
            /// <summary>
            /// The initializer runs before the constructor body, so Init can add children to this
            /// list.
            /// </summary>
            private List<IXYTableColumn> _ViewChilds = new List<IXYTableColumn>();
            #endregion
            #region 公开方法
            /// <summary>
            /// 向其子列树中添加一个头
            /// </summary>
            /// <param name="child">要添加的子列头</param>
            /// <returns></returns>
            public virtual void AddChild(IXYTableColumn child)
            {
                // Cycles are not checked here. ReadColumnsDepth throws once the counted depth
                // passes MaxColumnDepth.
                _ViewChilds.Add(child);
            }
            #endregion
            #region 子类属性
            /// <summary>
            /// 获取列头的子头列表
            /// </summary>
            /// <returns></returns>
            public List<IXYTableColumn> ViewChilds
            {
                get
                {
                    // This is the live list, read by the leaf walk and by header creation during
                    // BindScheme.
                    return _ViewChilds;
                }
            }
            #endregion
            #region 静态帮助方法
            /// <summary>
            /// 使用指定的array构建一组XYTableColumn
            /// </summary>
            /// <param name="columnNameArray"></param>
            /// <returns></returns>
            public static List<IXYTableColumn> CreateList(string[]columnNameArray)
            {
                // Each name becomes a one-level leaf column.
                List<IXYTableColumn> list = new List<IXYTableColumn>(columnNameArray.Length);
                foreach (string columnName in columnNameArray)
                {
                    list.Add(new XYTableColumn(columnName, new string[] { }));
                }
                return list;
            }
            /// <summary>
            /// 在指定列头树中收集最后一层次的列头(即:它们没有子列头)并返回一个包含它们的列表
            /// </summary>
            /// <param name="columns"></param>
            /// <returns></returns>
            public static List<IXYTableColumn> SplitLastDepthColumns(List<IXYTableColumn> columns)
            {
                // The collected order is the left-to-right order of the data columns in the
                // rendered table.
                List<IXYTableColumn> targetList = new List<IXYTableColumn>();
                SplitLastDepthColumns(columns, ref targetList);
                return targetList;
            }
            /// <summary>
            /// 在指定的columns列头树中收集最后一层次的列头(即:它们没有子列头)并将它们放到输出部分targetList
            /// </summary>
            /// <param name="columns"></param>
            /// <param name="targetList"></param>
            private static void SplitLastDepthColumns(List<IXYTableColumn> columns, ref List<IXYTableColumn> targetList)
            {
                // Same depth-first walk as the row version. For 列A[AA,AB] followed by a leaf 列B,
                // it yields AA, AB, 列B.
                foreach (IXYTableColumn columnOrgHeader in columns)
                {
                    if (columnOrgHeader.ViewChilds.Count == 0)//已达最后一个层次了
                    {
                        targetList.Add(columnOrgHeader);
                    }
                    else
                    {
                        //这是一个容器列
                        SplitLastDepthColumns(columnOrgHeader.ViewChilds, ref targetList);
                    }
                }
            }
            #endregion
        }
        #endregion
        #region 表格结构IO方法RequireScheme()
        /// <summary>
        /// XYTable可视化单元接口，所有在XYTable呈现的单元必须提供一个实现IXYTableCell接口的组件
        /// </summary>
        public interface IXYTableCell
        {
            /// <summary>
            /// 单元格的文字颜色
            /// </summary>
            string ViewFontColor { get; set; }
            /// <summary>
            /// 单元格的背景颜色
            /// </summary>
            string ViewBackGroundColor { get; set; }
            /// <summary>
            /// 提供给客户端样式表面可识别的别名标识，以将内容单元和自定义CSS联系起来
            /// </summary>
            string ViewTypeTag { get; set; }
            /// <summary>
            /// 单元格的提示文字，鼠标移过单元格时出现
            /// </summary>
            string ViewTips { get; set; }
            /// <summary>
            /// 内容单元要显示的内容的HTML
            /// </summary>
            string ViewHTML { get; set; }
            /// <summary>
            /// 内容单元要显示内容的实际样式列表
            /// </summary>
            Dictionary<string, string> CellStyles { get; }
            /// <summary>
            /// 内容单元要显示内容的实际标签属性列表
            /// </summary>
            Dictionary<string, string> CellAttributes { get; }
        }
        /// <summary>
        /// XYTable描绘头信息的基础接口
        /// </summary>
        public interface IXYTableHeader
        {
            /// <summary>
            /// 作用同RequireScheme中的InnerHtml
            /// </summary>
            string ViewHTML { get; set; }
        }
        /// <summary>
        /// XYTable的行头接口
        /// </summary>
        public interface IXYTableRow : IXYTableHeader
        {
            /// <summary>
            /// 获取行头的子行头列表
            /// </summary>
            /// <returns></returns>
            List<IXYTableRow> ViewChilds { get; }
        }
        /// <summary>
        /// XYTable的列头接口
        /// </summary>
        public interface IXYTableColumn : IXYTableHeader
        {
            /// <summary>
            /// 获取列头的子列头列表
            /// </summary>
            /// <returns></returns>
            List<IXYTableColumn> ViewChilds { get; }
        }
        /// <summary>
        /// 最大允许支持的行头层次
        /// </summary>
        protected internal const int maxRowDepth = 5;
        /// <summary>
        /// 最大允许支持的列头层次
        /// </summary>
        protected internal const int maxColumnDepth = 5;
        /// <summary>
        /// 进行数据绑定时指定的行头描述树
        /// </summary>
        protected List<IXYTableRow> _Rows;
        /// <summary>
        /// 进行数据绑定时指定的列头描述树
        /// </summary>
        protected List<IXYTableColumn> _Columns;
        /// <summary>
        /// 一个视图单元计数器，用于快速将数据绑定到_ViewCells视图中的每一个单元格中
        /// </summary>
        protected List<HtmlTableCell> _ViewCells = new List<HtmlTableCell>();
        /// <summary>
        /// 是否成功绑定行列头
        /// </summary>
        protected bool _BindSchemeSuccess = false;
        /// <summary>
        /// 行的深度
        /// </summary>
        protected int _RowDepth = 0;
        /// <summary>
        /// 列的深度
        /// </summary>
        protected int _ColumnDepth = 0;
        /// <summary>
        /// 数据列的个数
        /// </summary>
        protected int _DataColumnCount = -1;
        /// <summary>
        /// 底层呈现的HTMLTable
        /// </summary>
        protected HtmlTable _Table;
        /// <summary>
        /// 左上角的空白单元格
        /// </summary>
        protected HtmlTableCell _TopLeftCell;
        /// <summary>
        /// 每一个数据单元格，如宽度超出了浏览器的显示范围此属性设置为真将强制氢聚单元格为一个连续的色块
        /// </summary>
        protected bool _KeepOneBlock = true;
        /// <summary>
        /// 注意：这个方法只允许调用一次以绑定行列头树，如果绑定了错误的行列头，应该删除控件实例并重新创建,目前的设计是非法的行列头数量将引发异常
        /// </summary>
        /// <returns></returns>
        public void BindScheme(List<IXYTableRow> rows, List<IXYTableColumn> columns)
        {
            // _Table is assigned before the depth checks below. If one of those checks throws,
            // this instance still refuses a second BindScheme call.
            if (_Table != null)//有了表格实例则认为架构成功，不允许再次绑定
            {
                throw new Exception("只允许进行一次架构绑定！");
            }
            // An empty list throws. One header at the top level is enough.
            if (rows.Count < 1) throw new Exception("行数必须大于1");
            if (columns.Count < 1) throw new Exception("列数必须大于1");
            //创建表格实例
            _Table = new HtmlTable();
            // The table starts with no border, padding or spacing. DesignOut later sets the border
            // to 1.
            _Table.Border = 0;
            _Table.CellPadding = 0;
            _Table.CellSpacing = 0;
            //保存行列头树状结构
            _Rows = rows;
            _Columns = columns;
            //利用HeadTree读取行列头深度
            ReadRowsDepth();
            ReadColumnsDepth();
            //创建列头行
            CreateColumnHeaders();
            //创建数据行
            CreateDataRows();

            // RenderContents checks this flag and renders the table only when it is set.
            _BindSchemeSuccess = true;
        }
        /// <summary>
        /// 将某排色块连在一起
        /// </summary>
        [Category("初始配置")]
        [Description("是否对色块保持连续,此设置必须在绑定数据之前设定")]
        public bool KeepOneBlock
        {
            get
            {
                // Only BindCellData reads this value, so a change takes effect at the next
                // BindCellData call.
                return _KeepOneBlock;
            }
            set
            {
                _KeepOneBlock = value;
            }
        }
        /// <summary>
        /// 重载此方法以允许更多的行头层次
        /// </summary>
        protected virtual int MaxRowDepth
        {
            get
            {
                // Both ReadRowsDepth and CreateNextDataRows use this limit. Overriding it raises
                // both at once.
                return maxRowDepth;
            }
        }
        /// <summary>
        /// 重载此方法以允许更多的列头层次
        /// </summary>
        protected virtual int MaxColumnDepth
        {
            get
            {
                return maxColumnDepth;
            }
        }
        /// <summary>
        /// 读取按树结果树的行头深度
        /// </summary>
        protected virtual void ReadRowsDepth()
        {
            // The method counts one level per loop, moving from a group of headers to all their
            // children. For three groups of three leaves, the first pass counts 1 and gathers 9
            // leaves, the second counts 2 and gathers none, and the loop stops.
            List<IXYTableRow> currentGroup = _Rows;
            while (currentGroup != null && currentGroup.Count > 0)
            {
                _RowDepth++;
                List<IXYTableRow> nextGroup = new List<IXYTableRow>();
                foreach (IXYTableRow rowOrgHeader in currentGroup)
                    if (rowOrgHeader.ViewChilds != null) nextGroup.AddRange(rowOrgHeader.ViewChilds);
                currentGroup = nextGroup;
                // A cyclic tree never produces an empty next group, so this limit is what stops
                // the loop.
                if (_RowDepth > MaxRowDepth)
                {
                    throw new Exception(string.Format("行分类层次不允许超过{0}层，可能你需要检查是否存在循环树的引用", MaxRowDepth));
                }
            }
        }
        /// <summary>
        /// 读取按树结果树的列头深度
        /// </summary>
        protected virtual void ReadColumnsDepth()
        {
            // Same level count as for rows. Here the depth is incremented after the children are
            // gathered, which gives the same total.
            List<IXYTableColumn> currentGroup = _Columns;
            while (currentGroup != null && currentGroup.Count > 0)
            {
                List<IXYTableColumn> nextGroup = new List<IXYTableColumn>();
                foreach (IXYTableColumn columnOrgHeader in currentGroup)
                    if (columnOrgHeader.ViewChilds != null) nextGroup.AddRange(columnOrgHeader.ViewChilds);
                currentGroup = nextGroup;
                _ColumnDepth++;
                if (_ColumnDepth > MaxColumnDepth)
                {
                    throw new Exception(string.Format("列分类层次不允许超过{0}层，可能你需要检查是否存在循环树的引用", MaxColumnDepth));
                }
            }
        }
        /// <summary>
        /// 创建下一个组的头(循环迭代)
        /// </summary>
        /// <param name="columnGroup"></param>
        /// <param name="row"></param>
        /// <param name="groupIndex"></param>
        private void CreateNextColumnHeaders(List<IXYTableColumn> columnGroup, HtmlTableRow row, int groupIndex)
        {
            //最大限制_MaxColumnDepth个层次的表头
            if (groupIndex > MaxColumnDepth) return;
            //设置此行的Class属性
            row.Attributes["class"] = "HeadRow HeadRow" + groupIndex;

            // cellIndex restarts at 0 on every header row, so HeadRowCell0 marks the first header
            // in each row. The top-left cell in row 0 is not counted.
            int cellIndex = 0;
            HtmlTableCell cell;
            foreach (IXYTableColumn eachColumn in columnGroup)
            {
                cell = new HtmlTableCell("TH");
                cell.InnerHtml = eachColumn.ViewHTML;
                cell.Attributes["class"] = "HeadRowCell HeadRowCell" + cellIndex;
                row.Cells.Add(cell);
                if (eachColumn.ViewChilds != null)
                {
                    //跨越其下所有最后一层次的列头
                    int leafCount = XYTableColumn.SplitLastDepthColumns(eachColumn.ViewChilds).Count;
                    if (leafCount > 1)
                    {
                        cell.ColSpan = leafCount;
                    }
                    //没有子头的头元素占满其下的各行头
                    else if (eachColumn.ViewChilds.Count == 0 && _ColumnDepth - groupIndex > 1)
                    {
                        // A leaf above the bottom header level stretches down to the last header
                        // row. With _ColumnDepth 3, a leaf at groupIndex 0 gets RowSpan 3, and one
                        // at groupIndex 1 gets RowSpan 2.
                        cell.RowSpan = _ColumnDepth - groupIndex;
                    }
                }
                cellIndex++;    
                //有col继续进入下一个数据组
            }
            // The next level gathers the children of every header in this row, left to right, so
            // that level's cells line up under their parents.
            List<IXYTableColumn> newGroup = new List<IXYTableColumn>();
            //循环所有的eachColumn获取每一个头元素的子头
            foreach (IXYTableColumn eachColumn in columnGroup)
            {
                if (eachColumn.ViewChilds != null && eachColumn.ViewChilds.Count >0)
                {
                    newGroup.AddRange(eachColumn.ViewChilds);
                }
                else//没有子头的头元素,数据列的唯一有效确认就在这里了
                {
                    // Each leaf at any level counts as one data column. The first leaf moves the
                    // -1 sentinel to 0 before counting, so three groups of three leaves give 9.
                    if(_DataColumnCount == -1) _DataColumnCount =0;
                    _DataColumnCount ++;
                }
            }
            //如果子头集合大于0，那么继续建立
            if (newGroup.Count > 0)
            {
                // Each deeper header level gets its own row, appended after the current one. All
                // header rows therefore come before the data rows that CreateDataRows adds later.
                HtmlTableRow newRow = new HtmlTableRow();
                _Table.Rows.Add(newRow);
                CreateNextColumnHeaders(newGroup, newRow, groupIndex + 1);
            }
        }
        /// <summary>
        /// 创建列头
        /// </summary>
        /// <returns></returns>
        protected void CreateColumnHeaders()
        {
            //创建首行，不包含首列的行用于列头
            HtmlTableRow columnHeaderRow = new HtmlTableRow();
            //加入表格行集合
            _Table.Rows.Add(columnHeaderRow);
            //创建左上角的空白单元格
            _TopLeftCell = new HtmlTableCell("TH");
            // The top-left cell covers the corner where the row header columns and the column
            // header rows meet. For two header levels each way, it spans 2 × 2.
            _TopLeftCell.Attributes["class"] = "TopLeftCell";
            _TopLeftCell.InnerHtml = "&nbsp;";//左上角的空白单元格代表行头和列头交叉重叠的部分，所以应该是层次最低的头占用空间的紧凑版
            _TopLeftCell.ColSpan = _RowDepth;
            _TopLeftCell.RowSpan = _ColumnDepth;
            columnHeaderRow.Cells.Add(_TopLeftCell);
            //利用迭代和递归来自动生成列头
            CreateNextColumnHeaders(_Columns, columnHeaderRow, 0);
        }
        /// <summary>
        /// 为一个数据行创建单元格
        /// </summary>
        /// <param name="row"></param>
        private void CreateOneRowDataCells(HtmlTableRow row)
        {
            // -1 means CreateColumnHeaders has not yet counted any leaf column.
            if (_DataColumnCount == -1)
            {
                throw new Exception("创建行头之前必须先成功创建列头并设置好_DataColumnCount的值！");
            }
            // Each new TD is appended both to the row and to _ViewCells. That list's order, row by
            // row and left to right, is the index order BindCellData relies on.
            for (int i = 0; i < _DataColumnCount; i++)
            {
                HtmlTableCell eachCell = new HtmlTableCell("TD");
                eachCell.InnerHtml = "&nbsp;";
                eachCell.Attributes["class"] = "DataCell_Empty";
                row.Cells.Add(eachCell);
                _ViewCells.Add(eachCell);
            }
        }
        /// <summary>
        /// 创建下一个组的数据行(循环迭代)
        /// </summary>
        /// <param name="rowGroup"></param>
        /// <param name="parentRow"></param>
        /// <param name="rowGroupIndex"></param>
        /// <param name="rowIndex"></param>
        private void CreateNextDataRows(List<IXYTableRow> rowGroup, HtmlTableRow parentRow, int rowGroupIndex, ref int rowIndex)
        {
            //当组的深度超过了MaxRowDepth个层次的表头时
            if (rowGroupIndex > MaxRowDepth) return;

            HtmlTableCell cell;
            // target stays null for the first header of a group, so that header shares the row its
            // parent header is in.
            HtmlTableRow target = null;
            int i = 0;
            foreach (IXYTableRow eachRow in rowGroup)
            {
                // Later siblings open new table rows. rowIndex is the index of the next data row,
                // and it is shared by reference across the recursion.
                if (i > 0)//每一个分组中的第一个行头行会被继续重用，之后的会当作新行处理
                {
                    target = new HtmlTableRow();
                    _Table.Rows.Add(target);
                    // Even indexes get "row1" and odd ones "row2". This continues the pattern of
                    // the first row, DataRow0 row1, made in CreateDataRows.
                    target.Attributes["class"] = "DataRow DataRow" + rowIndex + " " + ((rowIndex % 2 == 0) ? "row1":"row2" );
                    target.Attributes["onmouseover"] = "this.style.backgroundColor='#FFFFE2'";
                    target.Attributes["onmouseout"] = "this.style.backgroundColor=''";
                    rowIndex+=1;
                }
                // usedRow is either the parent's row, for the first header in the group, or the
                // row just created for a later sibling.
                HtmlTableRow usedRow = ((target != null) ? target : parentRow);//决定用哪个row放下目标header
                cell = new HtmlTableCell("TH");
                cell.InnerHtml = eachRow.ViewHTML;
                // The class suffix is the depth level, so headers on the same level share one
                // class.
                cell.Attributes["class"] = "DataRowHeader DataRowHeader_" + rowGroupIndex;
                usedRow.Cells.Add(cell);

                // A parent header spans the rows of all its leaves, and the recursion puts its
                // first child in the same row. A leaf above the deepest level instead spans the
                // remaining header columns; with _RowDepth 2, a leaf at level 0 gets ColSpan 2. A
                // leaf then receives that row's data TDs.
                if (eachRow.ViewChilds != null && eachRow.ViewChilds.Count > 0)
                {
                    //跨越其下所有最后一层次的行头
                    int leafCount = XYTableRow.SplitLastDepthRows(eachRow.ViewChilds).Count;
                    if (leafCount > 1)
                        cell.RowSpan = leafCount;
                    CreateNextDataRows(eachRow.ViewChilds, usedRow, rowGroupIndex + 1, ref rowIndex);
                }
                else
                {
                    //没有子头的行头占满其后的各列
                    if (_RowDepth - rowGroupIndex > 1)
                        cell.ColSpan = _RowDepth - rowGroupIndex;
                    CreateOneRowDataCells(usedRow);
                }
                // i counts headers in this group, so every header after the first opens a new row.
                i++;    //有col继续进入下一个数据组
            }
        }
        /// <summary>
        /// 创建数据行
        /// </summary>
        /// <returns></returns>
        protected void CreateDataRows()
        {
            //创建第一个普通行
            HtmlTableRow row;
            // rowIndex starts at 0 for the first data row and is then moved on to 1, the index of
            // the next row to create.
            int rowIndex = 0;
            row = new HtmlTableRow();
            // The first data row is made here so the first top-level header and its first
            // descendants can share it.
            row.Attributes["class"] = "DataRow DataRow0 row1";
            row.Attributes["onmouseover"] = "this.style.backgroundColor='#FFFFE2'";
            row.Attributes["onmouseout"] = "this.style.backgroundColor=''";

            _Table.Rows.Add(row);
            rowIndex += 1;
            //开始迭代数据行
            CreateNextDataRows(_Rows, row, 0, ref rowIndex);
        }
        #endregion
        #region 生成表格实例方法CreateBasicTable()

        /// <summary>
        /// This rebuilds the headers and data rows into a new HtmlTable. It relies on _Rows,
        /// _Columns, both depths and _DataColumnCount having been set, as BindScheme does.
        /// </summary>
        private void CreateBasicTable()
        {
            _Table = new HtmlTable();
            //接着创建列头
            CreateColumnHeaders();
            //接着创建数据
            CreateDataRows();
        }
        #endregion

        #region 数据绑定方法BindCellData(List<IXYTableCell> dataCells)
        /// <summary>
        /// 绑定数据单元
        /// </summary>
        /// <param name="dataCells">行优先的数据单元集合，长度必须不大于架构已绑定数据单元数组的长度（null为允许，即该处不绑定数据）</param>
        public void BindCellData(List<IXYTableCell> dataCells)
        {
            // Cells are matched by position: dataCells[i] goes to _ViewCells[i]. Extra entries
            // beyond the number of TDs are ignored, and TDs with no matching entry are emptied.
            int dataCount = dataCells.Count;
            int LoopCount = 0;
            int cellCount = _ViewCells.Count;
            while (LoopCount < cellCount)
            {
                HtmlTableCell valueBind = _ViewCells[LoopCount];
                // A null entry, or an index past the end of dataCells, takes the reset branch
                // below.
                if (LoopCount < dataCount && dataCells[LoopCount] != null)
                {
                    IXYTableCell sourceBind = dataCells[LoopCount];
                    //Attributes
                    Dictionary<string, string> cellAttributes = sourceBind.CellAttributes;
                    // Any implementation of IXYTableCell must return non-null dictionaries here,
                    // since foreach over null throws.
                    foreach (KeyValuePair<string, string> kp in cellAttributes)
                    {
                        valueBind.Attributes[kp.Key] = kp.Value;
                    }
                    //Styles
                    Dictionary<string, string> cellStyles = sourceBind.CellStyles;
                    foreach (KeyValuePair<string, string> kp in cellStyles)
                    {
                        valueBind.Style[kp.Key] = kp.Value;
                    }
                    // Empty or null colors are skipped, leaving any earlier value for that style
                    // on the TD.
                    if (!string.IsNullOrEmpty(sourceBind.ViewBackGroundColor))
                        valueBind.Style[HtmlTextWriterStyle.BackgroundColor] = sourceBind.ViewBackGroundColor;
                    if (!string.IsNullOrEmpty(sourceBind.ViewFontColor))
                        valueBind.Style[HtmlTextWriterStyle.Color] = sourceBind.ViewFontColor;

                    //保证一个色块的的代码
                    if (_KeepOneBlock
                        && (LoopCount + 1) % _DataColumnCount != 0
                        && LoopCount + 1 < dataCount
                        && dataCells[LoopCount + 1] != null
                        && sourceBind.ViewBackGroundColor == dataCells[LoopCount + 1].ViewBackGroundColor
                        )
                    {
                        // This is reached only when a cell is not the last in its data row and the
                        // next cell has the same background. A matching right border hides the gap
                        // between them. With 9 data columns, index 8 is skipped because (8+1) % 9
                        // == 0.
                        valueBind.Style["border-right"] = "1px solid " + sourceBind.ViewBackGroundColor;
                    }
                    // These are set last, so they override any "title" or "class" copied from
                    // CellAttributes.
                    valueBind.InnerHtml = sourceBind.ViewHTML;
                    valueBind.Attributes["title"] = sourceBind.ViewTips;
                    valueBind.Attributes["class"] = "DataCell_" + sourceBind.ViewTypeTag;
                }
                else
                {
                    // Resetting lets a later BindCellData clear a cell that was filled before.
                    // Only these three styles, the content, the title and the class are reset.
                    valueBind.Style.Remove(HtmlTextWriterStyle.BackgroundColor);
                    valueBind.Style.Remove(HtmlTextWriterStyle.Color);
                    valueBind.Style.Remove("border-right");
                    valueBind.InnerHtml = "&nbsp;";
                    valueBind.Attributes["title"] = "";
                    valueBind.Attributes["class"] = "DataCell_Empty";
                }
                // Every TD is visited, so each data cell ends up either filled or reset.
                LoopCount++;//到下一个Cell
            }
        }
        #endregion

        #region 设计视图方法
        protected virtual void CreateDesignView()
        {
            //测试数据
            List<IXYTableRow> rowGroups = new List<IXYTableRow>();
            List<IXYTableColumn> columnGroup = new List<IXYTableColumn>();
        }
        #endregion
        /// <summary>
        /// 生成选择器内容的方法重载
        /// </summary>
        /// <param name="writer"></param>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            // After BindScheme, each render writes the same prebuilt table. Cell changes need only
            // BindCellData.
            if (_BindSchemeSuccess)
            {
                writer.WriteLine();//保留换行符以利于排版
                _Table.RenderControl(writer);
                writer.WriteLine();//保留换行符以利于排版
            }
            else
            {
                if (this.DesignMode)//如果运行于设计状态创建设计时的表格
                {
                    // DesignOut calls BindScheme, which sets _BindSchemeSuccess. Later design-time
                    // renders therefore take the first branch and do not rebind.
                    DesignOut();//生成设计模式视图
                    writer.WriteLine();//保留换行符以利于排版
                    _Table.RenderControl(writer);
                    writer.WriteLine();//保留换行符以利于排版
                }
                else
                {
                    // At run time, BindScheme or FillTable must be called before rendering, or
                    // rendering throws.
                    throw new Exception(string.Format("未指定呈现的表结构！无法输出{0}二维数据表格！", this.GetType().Name));
                }
            }
        }
        #region 设计模式视图 DesignOut()
        /// <summary>
        /// DesignOut builds three column groups and three row groups of three leaves each. That
        /// gives both depths of 2 and a 9 × 9 block of empty data cells.
        /// </summary>
        public void DesignOut()
        {
            List<IXYTableColumn> columns = new List<IXYTableColumn>();
            List<IXYTableRow> rows = new List<IXYTableRow>();
            columns.Add(new XYTableColumn("列A", new string[] { "AA", "AB", "AC" }));
            columns.Add(new XYTableColumn("列B", new string[] { "BA", "BB", "BC" }));
            columns.Add(new XYTableColumn("列C", new string[] { "CA", "CB", "CC" }));
            rows.Add(new XYTableRow("行A", new string[] { "AA", "AB", "AC" }));
            rows.Add(new XYTableRow("行B", new string[] { "BA", "BB", "BC" }));
            rows.Add(new XYTableRow("行C", new string[] { "CA", "CB", "CC" }));
            // No BindCellData follows, so every data cell keeps the DataCell_Empty class and a
            // blank space.
            BindScheme(rows, columns);
            // The border makes the empty sample grid visible in the designer.
            _Table.Border = 1;
        }
        protected override System.Web.UI.HtmlTextWriterTag TagKey
        {
            get
            {
                // The control's outer element is a span. RenderContents writes the table inside
                // it.
                return System.Web.UI.HtmlTextWriterTag.Span;
            }
        }
        #endregion
    }
}

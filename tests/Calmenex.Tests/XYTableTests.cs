/*
 * Tests for XYTable, a grid whose rows and columns are headed by name lists or by header trees,
 * and whose cells come from a dictionary keyed by row name and then column name. Each test fills a
 * table through Cell.FillTable and renders it with RenderControl. The tests check header nesting
 * and spans, cell classes and styles, the joining of same-coloured neighbours, the design-time
 * sample, and the checks that reject bad schemes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.UI;
using Calmenex.Web.UI.WebControls;
using Xunit;
using Cell = Calmenex.Web.UI.WebControls.XYTable.XYTableCell;
using Key = Calmenex.Web.UI.WebControls.XYTable.XYTableCellKey;
using Row = Calmenex.Web.UI.WebControls.XYTable.XYTableRow;
using Column = Calmenex.Web.UI.WebControls.XYTable.XYTableColumn;

namespace Calmenex.Tests
{
    public class XYTableTests
    {
        /// <summary>
        /// Renders without a page, so only markup the control writes itself is checked.
        /// </summary>
        private static string Render(Control control)
        {
            StringWriter text = new StringWriter();
            control.RenderControl(new HtmlTextWriter(text));
            return text.ToString();
        }

        /// <summary>
        /// The rows R0, R1 and columns C0 to C2 are fixed whatever the array's size. Only cells
        /// present in the jagged array get a dictionary entry, each showing x in its colour with
        /// black text.
        /// </summary>
        private static XYTable Fill(params string[][] colours)
        {
            XYTable table = new XYTable();
            Dictionary<Key, XYTable.IXYTableCell> cells = new Dictionary<Key, XYTable.IXYTableCell>();
            for (int r = 0; r < colours.Length; r++)
                for (int c = 0; c < colours[r].Length; c++)
                    cells[new Key("R" + r, "C" + c)] = new Cell("x", colours[r][c], "#000");
            Cell.FillTable(table, new[] { "R0", "R1" }, new[] { "C0", "C1", "C2" }, cells);
            return table;
        }

        [Fact]
        public void FillTableWithNamesRendersHeadersAndBoundCells()
        {
            XYTable table = new XYTable();
            Dictionary<Key, XYTable.IXYTableCell> cells = new Dictionary<Key, XYTable.IXYTableCell>();
            // As used here, the arguments are text, background, foreground, a type name that gives
            // the DataCell_Hot class, and a tooltip.
            Cell hot = new Cell("5", "#ff0000", "#ffffff", "Hot", "five items");
            hot.CellAttributes["data-id"] = "7";
            hot.CellStyles["font-weight"] = "bold";
            cells[new Key("R1", "C2")] = hot;
            cells[new Key("R2", "C1")] = new Cell("3", "#00ff00", "#000000");
            // Row R1 has no entry at C1, so that cell renders as DataCell_Empty with a
            // non-breaking space.
            Cell.FillTable(table, new[] { "R1", "R2" }, new[] { "C1", "C2" }, cells);

            string html = Render(table);
            Assert.Contains("<TH class=\"HeadRowCell HeadRowCell0\">C1</TH>", html);
            Assert.Contains("<TH class=\"HeadRowCell HeadRowCell1\">C2</TH>", html);
            Assert.Contains("<tr class=\"DataRow DataRow0 row1\"", html);
            // Custom attributes come before the style, and custom styles come before the
            // background and text colours.
            Assert.Contains("<TH class=\"DataRowHeader DataRowHeader_0\">R1</TH><TD class=\"DataCell_Empty\" title=\"\">&nbsp;</TD><TD class=\"DataCell_Hot\" data-id=\"7\" style=\"font-weight:bold;background-color:#ff0000;color:#ffffff;\" title=\"five items\">5</TD>", html);
            // A cell made without a type name gets DataCell_Type_ plus its text as its class, and
            // its text also serves as its title.
            Assert.Contains("<TH class=\"DataRowHeader DataRowHeader_0\">R2</TH><TD class=\"DataCell_Type_3\" style=\"background-color:#00ff00;color:#000000;\" title=\"3\">3</TD>", html);
        }

        [Fact]
        public void FillTableWithHeaderTreesNestsTheHeaders()
        {
            // Row A has the leaves a1 and a2. Column Y gets its one child, y1, through AddChild,
            // and y1 itself has an empty child list.
            Row a = new Row("A", new[] { "a1", "a2" });
            Column x = new Column("X", new[] { "x1", "x2" });
            Column y = new Column("Y");
            y.AddChild(new Column("y1", new string[0]));
            Dictionary<Key, XYTable.IXYTableCell> cells = new Dictionary<Key, XYTable.IXYTableCell>();
            // Cells are keyed by leaf names: a2 and y1 put 9 in the third data column of row a2,
            // after x1 and x2.
            cells[new Key("a2", "y1")] = new Cell("9", "", "");
            XYTable table = new XYTable();
            Cell.FillTable(table, new List<XYTable.IXYTableRow> { a, new Row("B", new[] { "b1" }) }, new List<XYTable.IXYTableColumn> { x, y }, cells);

            // Line breaks and tabs are removed so that the assertions can span markup the renderer
            // writes on separate lines.
            string html = Render(table).Replace("\r", "").Replace("\n", "").Replace("\t", "");
            // Two header levels on each axis give a 2 by 2 corner. X spans its two leaves, and Y,
            // with one leaf, needs no colspan.
            Assert.Contains("<TH class=\"TopLeftCell\" colspan=\"2\" rowspan=\"2\">&nbsp;</TH><TH class=\"HeadRowCell HeadRowCell0\" colspan=\"2\">X</TH><TH class=\"HeadRowCell HeadRowCell1\">Y</TH>", html);
            Assert.Contains("<tr class=\"HeadRow HeadRow1\"><TH class=\"HeadRowCell HeadRowCell0\">x1</TH><TH class=\"HeadRowCell HeadRowCell1\">x2</TH><TH class=\"HeadRowCell HeadRowCell2\">y1</TH></tr>", html);
            // A spans its two child rows. Row B has one child, so it needs no rowspan.
            Assert.Contains("<TH class=\"DataRowHeader DataRowHeader_0\" rowspan=\"2\">A</TH><TH class=\"DataRowHeader DataRowHeader_1\">a1</TH>", html);
            Assert.Contains("<TH class=\"DataRowHeader DataRowHeader_1\">a2</TH><TD class=\"DataCell_Empty\" title=\"\">&nbsp;</TD><TD class=\"DataCell_Empty\" title=\"\">&nbsp;</TD><TD class=\"DataCell_Type_9\" title=\"9\">9</TD>", html);
            Assert.Contains("<TH class=\"DataRowHeader DataRowHeader_0\">B</TH><TH class=\"DataRowHeader DataRowHeader_1\">b1</TH>", html);
        }

        [Fact]
        public void FillTableSpansHeadersOverAllLeavesOfDeepAndUnevenTrees()
        {
            // Column X is three levels deep (X, x1, then x1a and x1b), and Y is a lone leaf. Row A
            // is a lone leaf, and B is three levels deep (B, b1, then b1a and b1b).
            Column x = new Column("X");
            x.AddChild(new Column("x1", new[] { "x1a", "x1b" }));
            Row b = new Row("B");
            b.AddChild(new Row("b1", new[] { "b1a", "b1b" }));
            Dictionary<Key, XYTable.IXYTableCell> cells = new Dictionary<Key, XYTable.IXYTableCell>();
            cells[new Key("b1b", "Y")] = new Cell("9", "", "");
            XYTable table = new XYTable();
            Cell.FillTable(table, new List<XYTable.IXYTableRow> { new Row("A"), b }, new List<XYTable.IXYTableColumn> { x, new Column("Y") }, cells);

            string html = Render(table).Replace("\r", "").Replace("\n", "").Replace("\t", "");
            // The corner spans the depth of each tree, 3 by 3. X spans both leaves, and Y, a leaf
            // at the top level, stretches down all 3 header rows.
            Assert.Contains("<TH class=\"TopLeftCell\" colspan=\"3\" rowspan=\"3\">&nbsp;</TH><TH class=\"HeadRowCell HeadRowCell0\" colspan=\"2\">X</TH><TH class=\"HeadRowCell HeadRowCell1\" rowspan=\"3\">Y</TH>", html);
            Assert.Contains("<tr class=\"HeadRow HeadRow1\"><TH class=\"HeadRowCell HeadRowCell0\" colspan=\"2\">x1</TH></tr>", html);
            // A top-level leaf row stretches across all 3 header columns and still gets one empty
            // cell for each leaf column: x1a, x1b and Y.
            Assert.Contains("<TH class=\"DataRowHeader DataRowHeader_0\" colspan=\"3\">A</TH><TD class=\"DataCell_Empty\" title=\"\">&nbsp;</TD><TD class=\"DataCell_Empty\" title=\"\">&nbsp;</TD><TD class=\"DataCell_Empty\" title=\"\">&nbsp;</TD></tr>", html);
            // B and b1 each span their two leaf rows.
            Assert.Contains("<TH class=\"DataRowHeader DataRowHeader_0\" rowspan=\"2\">B</TH><TH class=\"DataRowHeader DataRowHeader_1\" rowspan=\"2\">b1</TH><TH class=\"DataRowHeader DataRowHeader_2\">b1a</TH>", html);
            Assert.Contains("<TH class=\"DataRowHeader DataRowHeader_2\">b1b</TH><TD class=\"DataCell_Empty\" title=\"\">&nbsp;</TD><TD class=\"DataCell_Empty\" title=\"\">&nbsp;</TD><TD class=\"DataCell_Type_9\" title=\"9\">9</TD>", html);
        }

        [Fact]
        public void KeepOneBlockJoinsSameColouredNeighboursInARow()
        {
            // R0 holds three reds and R1 holds red then blue. The expected count of 2 matches the
            // two same-coloured neighbour pairs in R0, and R1's red-blue pair adds none. Splitting
            // on the fragment and subtracting one counts its occurrences.
            string html = Render(Fill(new[] { "red", "red", "red" }, new[] { "red", "blue" }));
            Assert.Equal(2, html.Split(new[] { "border-right:1px solid red" }, StringSplitOptions.None).Length - 1);

            XYTable table = new XYTable();
            // With KeepOneBlock off, two neighbouring red cells get no right border at all.
            table.KeepOneBlock = false;
            Cell.FillTable(table, new[] { "R0" }, new[] { "C0", "C1" }, new Dictionary<Key, XYTable.IXYTableCell> {
                { new Key("R0", "C0"), new Cell("x", "red", "") }, { new Key("R0", "C1"), new Cell("x", "red", "") } });
            Assert.DoesNotContain("border-right", Render(table));
        }

        [Fact]
        public void DesignOutDrawsASampleTable()
        {
            XYTable table = new XYTable();
            // DesignOut fills the table with a fixed sample whose column and row headers each span
            // 3.
            table.DesignOut();
            string html = Render(table);
            Assert.Contains("border=\"1\"", html);
            Assert.Contains("<TH class=\"HeadRowCell HeadRowCell0\" colspan=\"3\">列A</TH>", html);
            Assert.Contains("<TH class=\"DataRowHeader DataRowHeader_0\" rowspan=\"3\">行C</TH>", html);
        }

        [Fact]
        public void GuardsRejectABadScheme()
        {
            XYTable table = Fill(new[] { "red" });
            // Assert.Throws checks the exact type, so these guards must throw System.Exception
            // itself. Binding a second scheme to a table that Fill has already bound throws, and
            // so does a scheme with no rows or with no columns.
            Assert.Throws<Exception>(() => table.BindScheme(Row.CreateList(new[] { "R" }), Column.CreateList(new[] { "C" })));
            Assert.Throws<Exception>(() => new XYTable().BindScheme(Row.CreateList(new string[0]), Column.CreateList(new[] { "C" })));
            Assert.Throws<Exception>(() => new XYTable().BindScheme(Row.CreateList(new[] { "R" }), Column.CreateList(new string[0])));

            // The chain runs 5 over 4, 3, 2 and 1, and 1 has the leaf child, so it is 6 levels
            // deep. Wrapping it in row 6 makes 7 levels, which must be rejected.
            Row deep = new Row("1", new[] { "leaf" });
            for (int i = 2; i <= 5; i++)
            {
                Row parent = new Row(i.ToString());
                parent.AddChild(deep);
                deep = parent;
            }
            Row tooDeep = new Row("6");
            tooDeep.AddChild(deep);
            Assert.Throws<Exception>(() => new XYTable().BindScheme(new List<XYTable.IXYTableRow> { tooDeep }, Column.CreateList(new[] { "C" })));

            // The column chain is 6 levels deep counting the leaf, and is still expected to throw.
            Column deepColumn = new Column("1", new[] { "leaf" });
            for (int i = 2; i <= 5; i++)
            {
                Column parent = new Column(i.ToString());
                parent.AddChild(deepColumn);
                deepColumn = parent;
            }
            Assert.Throws<Exception>(() => new XYTable().BindScheme(Row.CreateList(new[] { "R" }), new List<XYTable.IXYTableColumn> { deepColumn }));
            // Rendering a table with no scheme bound throws as well.
            Assert.Throws<Exception>(() => Render(new XYTable()));
        }
    }
}

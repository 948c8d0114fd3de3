/*
 * Stores the width and visibility of each column of a DataGridView as JSON, one file per grid,
 * named after its form and grid. SaveToFile writes every column. LoadFromFile applies saved
 * entries by column name, so saved columns that no longer exist are skipped and new columns keep
 * their designer settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Windows.Forms;

namespace TstJWS.MoadianLib.Utils
{
    public class GridViewColumnManager
    {
        public static void SaveToFile(DataGridView g)
        {
            List<ColProp> props = new List<ColProp>();
            foreach (DataGridViewColumn column in g.Columns)
            {
                props.Add(new ColProp
                {
                    name = column.Name,
                    widths = column.Width,
                    visible = column.Visible
                });
            }

            string jsonString = JsonSerializer.Serialize(props);

            File.WriteAllText(GetFileName(g), jsonString);
        }

        public static void LoadFromFile(DataGridView g)
        {
            string jsonFileName = GetFileName(g);
            if (!File.Exists(jsonFileName))
            {
                // With no saved file the grid is left unchanged.
                return;
            }

            string jsonString = File.ReadAllText(jsonFileName);

            foreach (ColProp cp in JsonSerializer.Deserialize<List<ColProp>>(jsonString))
            {
                // The name indexer returns null for a name not in the grid, which the next check
                // skips.
                DataGridViewColumn column = g.Columns[cp.name];
                if (column != null)
                {
                    column.Width = cp.widths;
                    column.Visible = cp.visible;
                }
            }
        }

        private static String GetFileName(DataGridView g)
        {
            // Walks up the Parent chain until a Form is found. If no Form is found, parent becomes
            // null and the loop throws NullReferenceException.
            Control parent = g.Parent;
            while (!(parent is Form))
            {
                parent = parent.Parent;
            }

            String formName = parent.Name;
            // The file has no extension. For example, form "FrmMain" and grid "dgv" give
            // GridSizes\FrmMain_dgv.
            return DirectoryMng.GetGridSizesFolder() + formName + "_" + g.Name;
        }
    }

    /// <summary>
    /// The property names are the keys in saved files. Renaming one would make older files load
    /// with default values for it.
    /// </summary>
    public class ColProp
    {
        public string name { get; set; }
        public int widths { get; set; }
        public bool visible { get; set; }
    }
}

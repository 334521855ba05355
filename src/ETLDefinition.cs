/*
 * Keeps an ETL definition in memory as a DataSet named etl with two tables. The "tables" table has
 * one row per target table, with its schema, source SQL, import flag, level and order; the
 * "columns" table has one row per target column, mapped to a source column. The constructor only
 * builds empty tables and records the file name, and LoadFromFile and SaveToFile read and write
 * that file as XML. Lookups and setters find rows by filtering on the table name, and the mutators
 * set Changed to mark unsaved edits, which loading or saving clears. GetTargetColumnString and
 * GetSourceValuesString turn the mappings and one source row into parenthesized column and value
 * lists in matching column order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;

namespace dp
{
    public class ETLDefinition
    {
        #region ATTRIBUTES
        /// <summary>
        /// Owns both tables; LoadFromFile swaps which DataTable objects t_tables and t_columns
        /// point to, so those fields must be refreshed whenever the DataSet's tables change.
        /// </summary>
        private DataSet ds_etl;
        private DataTable t_tables;
        private DataTable t_columns;
        /// <summary>
        /// Set by mutators and cleared only by SaveToFile and LoadFromFile.
        /// </summary>
        private bool _changed;
        private string _file_name;
        #endregion ATTRIBUTES
        #region PROPERTIES
        public DataSet DsETL
        {
            get { return ds_etl; }
            set { ds_etl = value; }
        }
        /// <summary>
        /// The setter only reassigns the field and does not add the table to ds_etl, so SaveToFile
        /// keeps writing whatever tables ds_etl holds.
        /// </summary>
        public DataTable Tables
        {
            get { return t_tables; }
            set { t_tables = value; }
        }
        public DataTable Columns
        {
            get { return t_columns; }
            set { t_columns = value; }
        }
        public bool Changed
        {
            get { return _changed; }
            set { _changed = value; }
        }
        public string FileName
        {
            get { return _file_name; }
            set { _file_name = value; }
        }
        #endregion PROPERTIES
        #region CONSTRUCTORS
        public ETLDefinition(string file_name)
        {
            // The DataSet name becomes the root element of the XML that SaveToFile writes.
            ds_etl = new DataSet("etl");
            t_tables =  CreateNewTables();
            t_columns = CreateNewColumns();
            // Both tables must be in the DataSet for WriteXml and ReadXml to cover them.
            ds_etl.Tables.Add(t_tables);
            ds_etl.Tables.Add(t_columns);
            _file_name = file_name;
        }
        #endregion CONSTRUCTORS
        #region METHODS
        /// <summary>
        /// creates a set of columns in datatable t_table
        /// </summary>
        /// <returns>the new datatable</returns>
        private DataTable CreateNewTables()
        {
            // Every field but order is a string, so import and level come back from XML as text.
            // Order is a number, so sorting by it puts 9 before 10.
            return new DataTable("tables")
            {
                Columns = 
                {
                    new DataColumn("schema", System.Type.GetType("System.String")),
                    new DataColumn("table", System.Type.GetType("System.String")),
                    new DataColumn("source", System.Type.GetType("System.String")),
                    new DataColumn("import", System.Type.GetType("System.String")),
                    new DataColumn("level", System.Type.GetType("System.String")),
                    new DataColumn("order", System.Type.GetType("System.Int32"))
                }
            };
        }
        /// <summary>
        /// creates a set of columns in datatable t_columns
        /// </summary>
        /// <returns>the new datatable</returns>
        public DataTable CreateNewColumns()
        {
            // Each row maps one target column of a table to a source column name;
            // GetSourceValuesString treats the source text "not defined" as no mapping.
            return new DataTable("columns")
            {
                Columns = 
                {
                    new DataColumn("schema", System.Type.GetType("System.String")),
                    new DataColumn("table", System.Type.GetType("System.String")),
                    new DataColumn("target_caption", System.Type.GetType("System.String")),
                    new DataColumn("target", System.Type.GetType("System.String")),
                    new DataColumn("source", System.Type.GetType("System.String"))
                }
            };
        }
        public void SaveToFile()
        {
            
            // Writes data without schema, so on reload the column types come from the tables
            // already in the DataSet.
            ds_etl.WriteXml(_file_name);
            _changed = false;
        }
        public void LoadFromFile()
        {
            try
            {
                // Replaces the rows of the DataSet with the file's; when the file lacks a table,
                // the lookup gives null.
                ds_etl.Clear();
                ds_etl.ReadXml(_file_name);
                t_tables = ds_etl.Tables["tables"];
                t_columns = ds_etl.Tables["columns"];
            }
            catch (Exception e)
            {
                // A read error, such as a missing or malformed file, is shown to the user and the
                // definition falls back to empty tables instead of throwing.
                MessageBox.Show(e.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // The replacements take the place of the DataSet's tables, so a later SaveToFile
                // writes what is edited after this.
                t_tables = CreateNewTables();
                t_columns = CreateNewColumns();
                ds_etl.Tables.Clear();
                ds_etl.Tables.Add(t_tables);
                ds_etl.Tables.Add(t_columns);
            }
            // Cleared on both paths, so a failed load also counts as unchanged.
            _changed = false;
        }
        public System.Collections.ArrayList GetTableList()
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            // Setting Sort on the DefaultView persists on t_tables, so other code using that view
            // also sees it sorted by order.
            DataView dv = t_tables.DefaultView;
            dv.Sort = "order";
            // ToTable copies the rows in sorted order, leaving the row order of t_tables itself
            // untouched.
            DataTable dt = dv.ToTable();
            foreach (DataRow row in dt.Rows)
            {
                list.Add(row["table"].ToString());
            }
            return list;
        }
        /// <summary>
        /// Decides wether table exists in t_tables
        /// </summary>
        /// <param name="table_name">searched table name</param>
        /// <returns></returns>
        public bool ContainsTable(string table_name)
        {
            // The name is put between single quotes in the filter expression, so it is matched as
            // text; the lookups below use the same pattern.
            DataRow[] rows = t_tables.Select(string.Format("table = '{0}'", table_name));
            return rows.Length > 0;
        }
        public void DeleteTable(string table_name)
        {
            // Walks backwards because Delete on a row added since the last AcceptChanges removes
            // it from Rows at once, which would shift the later indexes; other rows are only
            // marked deleted and drop out of Select and the default view.
            for (int i = t_tables.Rows.Count - 1; i >= 0; i--)
            {
                DataRow row = t_tables.Rows[i];
                if (row["table"].ToString() == table_name)
                {
                    row.Delete();
                    
                }
            }
            // Removes the table's column mappings too, so no mapping outlives its table.
            for (int i = t_columns.Rows.Count - 1; i >= 0; i--)
            {
                DataRow row = t_columns.Rows[i];
                if (row["table"].ToString() == table_name)
                {
                    row.Delete();
                }
            }
            // Set even when no row matched.
            _changed = true;
        }
        /// <summary>
        /// Does not check for an existing row with the same name; the getters that loop over
        /// matches then return the last row's value.
        /// </summary>
        public void AddTable(string schema_name,string table_name,string source_sql, bool import,int level,int order)
        {
            DataRow row = t_tables.NewRow();
            row["schema"] = schema_name;
            row["table"] = table_name;
            row["source"] = source_sql;
            // The import and level columns are strings, so true is stored as "True" and level 3 as
            // "3"; GetTableImportInfo and GetTableLevel convert them back.
            row["import"] = import;
            row["level"] = level;
            row["order"] = order;
            t_tables.Rows.Add(row);
            _changed = true;
        }
        /// <summary>
        /// No duplicate check here; a second mapping with the same target for the same table makes
        /// GetColumnPairs throw.
        /// </summary>
        public void AddColumnPair(string schema_name, string table_name, string target_caption, string target, string source)
        {
            DataRow row = t_columns.NewRow();
            row["schema"] = schema_name;
            row["table"] = table_name;
            row["target_caption"] = target_caption;
            row["target"] = target;
            row["source"] = source;
            t_columns.Rows.Add(row);
            _changed = true;
        }
        public string GetSourceSql(string table_name)
        {
            // Stays empty when no row matches; with several matches the last one wins.
            string source = string.Empty;
            DataRow[] rows = t_tables.Select(string.Format("table = '{0}'",table_name));
            foreach (DataRow row in rows)
            {
                source = Convert.ToString(row["source"]);
            }
            return source;
        }
        public void SetSourceSql(string table_name, string source_sql)
        {
            // Every row with that name is updated, and Changed is set only when at least one row
            // matched.
            DataRow[] rows = t_tables.Select(string.Format("table = '{0}'",table_name));
            foreach (DataRow row in rows)
            {
                row["source"] = source_sql;
                _changed = true;
            }
        }
        public bool GetTableImportInfo(string table_name)
        {
            // False when the table is unknown.
            bool importable = false;
            DataRow[] rows = t_tables.Select(string.Format("table = '{0}'",table_name));
            foreach (DataRow row in rows)
            {
                // Convert.ToBoolean parses the stored "True" or "False" text.
                importable = Convert.ToBoolean(row["import"]);
            }
            return importable;
        }
        public void EnableTableForImport(string table_name)
        {
            DataRow[] rows = t_tables.Select(string.Format("table = '{0}'", table_name));
            foreach (DataRow row in rows)
            {
                row["import"] = true;
                _changed = true;
            }

        }
        public void DisableTableForImport(string table_name)
        {
            DataRow[] rows = t_tables.Select(string.Format("table = '{0}'", table_name));
            foreach (DataRow row in rows)
            {
                row["import"] = false;
                _changed = true;
            }
        }
        public int GetTableLevel(string table_name)
        {
            // 0 when no row matches.
            int level = 0;
            DataRow[] rows = t_tables.Select(string.Format("table = '{0}'",table_name));
            foreach (DataRow row in rows)
            {
                level = Convert.ToInt32(row["level"]);
            }
            return level;
        }
        public void SetTableLevel(string table_name, int level)
        {
            DataRow[] rows = t_tables.Select(string.Format("table = '{0}'",table_name));
            foreach (DataRow row in rows)
            {
                // Stored as text to match the string type of the level column.
                row["level"] = Convert.ToString(level);
                _changed = true;    
            }
        }
        public int GetTableOrder(string table_name)
        {
            int order = 0;
            DataRow[] rows = t_tables.Select(string.Format("table = '{0}'", table_name));
            foreach (DataRow row in rows)
            {
                order = Convert.ToInt32(row["order"]);
            }
            return order;
        }
        public void SetTableOrder(string table_name, int order)
        {
            DataRow[] rows = t_tables.Select(string.Format("table = '{0}'",table_name));
            foreach (DataRow row in rows)
            {
                // The order column is Int32, so the column converts the text "7" back to the
                // number 7 on assignment.
                row["order"] = Convert.ToString(order);
                _changed = true;
            }
        }
        public DataRow[] GetColumnMappings(string table_name)
        {
            // Returns the live rows, so edits made through them change the definition without
            // setting Changed.
            return t_columns.Select(string.Format("table = '{0}'", table_name));
        }
        public void SetColumnMappings(string table_name, string target_col, string source_col)
        {
            // Matches on both table and target, so only the mapping for that one target column
            // changes.
            DataRow[] rows = t_columns.Select(string.Format("table = '{0}' and target = '{1}'",table_name,target_col));
            foreach (DataRow row in rows)
            {
                row["source"] = source_col;
                _changed = true;
            }
        }
        public System.Collections.ArrayList GetTablesForImport()
        {
            System.Collections.ArrayList tableList = new System.Collections.ArrayList();
            // Order is a number, so 9 sorts before 10.
            DataRow[] rows = t_tables.Select("import = true","order asc");
            foreach (DataRow row in rows)
            {
                tableList.Add(row["table"]);
            }
            return tableList;
        }
        public System.Collections.ArrayList GetTargetColumnList(string table_name)
        {
            System.Collections.ArrayList columnList = new System.Collections.ArrayList();
            DataRow[] rows = t_columns.Select(string.Format("table = '{0}'", table_name));
            foreach (DataRow row in rows)
            {
                // The order follows the same Select as GetTargetColumnString, which keeps the
                // values from GetSourceValuesString lined up with those column names.
                columnList.Add(row["target"].ToString());
            }
            return columnList;
        }
        public string GetTargetColumnString(string table_name)
        {
            string columnString = string.Empty;
            DataRow[] rows = t_columns.Select(string.Format("table = '{0}'", table_name));
            foreach (DataRow row in rows)
            {
                columnString = string.Format("{0} {1},", columnString, row["target"].ToString());
            }
            // Removes the trailing comma; with no mapped columns the string stays empty, giving "()".
            columnString = columnString.TrimEnd(',');
            // For targets a and b the loop builds " a, b,", which ends as "( a, b)".
            columnString = string.Format("({0})", columnString);
            return columnString;
        }
        public Dictionary<string, string> GetColumnPairs(string table_name)
        {
            Dictionary<string, string> pairs = new Dictionary<string, string>();
            DataRow[] rows = t_columns.Select(string.Format("table = '{0}'",table_name));
            foreach (DataRow row in rows)
            {
                // Dictionary.Add throws ArgumentException when two mappings of the table share a
                // target name.
                pairs.Add(row["target"].ToString(),row["source"].ToString());
            }
            return pairs;
        }
        /// <summary>
        /// Builds the values list for one source row. For example, targets a and b mapped to source
        /// column x and to "not defined", with x holding "O'Neil", give "( 'O''Neil', null)". Every
        /// non-empty value, numbers included, is quoted.
        /// </summary>
        public string GetSourceValuesString(DataRow row, string table_name, Npg database, Npgsql.NpgsqlConnection con, Npgsql.NpgsqlTransaction tran)
        {
            string valueString = string.Empty;
            System.Collections.ArrayList columnList = GetTargetColumnList(table_name);
            Dictionary<string, string> colPairs = GetColumnPairs(table_name);

            foreach (string targetCol in columnList)
            {
                // Every target in columnList has a key here, because both collections come from
                // the same rows.
                string sourceCol = colPairs[targetCol];
                string value = "null";
                if(sourceCol == "not defined")
                {
                    value = "null";
                }
                else
                {
                    // The DataRow indexer throws when the mapped source column is not in the row's
                    // table.
                    value = row[sourceCol].ToString();
                    value = value.Trim();
                    value = FormatNumericValue(value);
                    // Empty text, including a DBNull value whose ToString is empty, becomes SQL
                    // null.
                    if (value == string.Empty)
                        value = "null";
                    else
                        value = string.Format("'{0}'", value.Replace("'", "''"));
                }
                valueString = string.Format("{0} {1},", valueString, value);
            }
            //orizne koncovou carku
            valueString = valueString.TrimEnd(',');
            valueString = string.Format("({0})", valueString);
            return valueString;
        }
        /// <summary>
        /// Unifies decimal symbol to one form.
        /// </summary>
        /// <param name="value">examined value</param>
        /// <returns></returns>
        private string FormatNumericValue(string value)
        {
            // Tries the text as is, then with commas turned to dots, then with dots turned to
            // commas, each time with the current culture's TryParse. Only the first and third
            // cases rewrite commas to dots; text that parses in none of them comes back unchanged.
            double test;
            if (Double.TryParse(value,out test))
            {
                // For example, under a culture that reads "12,5" as a number, this returns "12.5".
                return value.Replace(',','.');
            }
            else if(Double.TryParse(value.Replace(',','.'),out test))
            {
                return value;
            }
            else if(Double.TryParse(value.Replace('.',','),out test))
            {
                return value.Replace(',','.');
            }
            else
                return value;
        }
        #endregion METHODS
    }
}

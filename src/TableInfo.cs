/*
 * Holds a schema name, a table name and a list of columns. Schema and name are fixed when the
 * object is built, while the column list starts empty and can be replaced as a whole.
 */
using System.Collections;

namespace dp
{
    /// <summary>
    /// Informace o tabulce v databázi.
    /// </summary>
    public class TableInfo
    {
        private string _schema;
        private string _name;
        private ArrayList _columns;

        #region Geters, Seters
        public string Schema
        {
            get { return _schema; }
        }

        public string Name
        {
            get { return _name; }
        }

        public ArrayList Columns
        {
            get { return _columns; }
            set { _columns = value; }
        }
        #endregion

        /// <summary>
        /// Gives empty strings, not null, for schema and name.
        /// </summary>
        public TableInfo() : this(string.Empty, string.Empty)
        {
        }

        public TableInfo(string schema, string name)
        {
            _schema = schema;
            _name = name;
            _columns = new ArrayList();
        }
    }
}

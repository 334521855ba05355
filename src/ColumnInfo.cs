/*
 * Holds the schema, table, name and comment of one database column. The values are fixed at
 * construction and exposed read-only, and the class has no other behaviour.
 */
namespace dp
{
    /// <summary>
    /// Informace o sloupci v databázi.
    /// </summary>
    public class ColumnInfo
    {
        private string _schema;
        private string _table;
        private string _name;
        private string _comment;

        #region Geters, Seters
        public string Schema
        {
            get { return _schema; }
        }

        public string Table
        {
            get { return _table; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string Comment
        {
            get { return _comment; }
        }
        #endregion

        /// <summary>
        /// No argument is checked, so null or empty values are stored exactly as given.
        /// </summary>
        public ColumnInfo(string schema, string table, string name, string comment)
        {
            _schema = schema;
            _table = table;
            _name = name;
            _comment = comment;
        }
    }
}

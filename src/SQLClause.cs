/*
 * Provides fixed SQL keyword strings as static properties, so query text can be built by joining
 * them together.
 */
namespace VNDBUtils
{
    public static class SQLClause
    {
        public static string Select
        {
            get
            {
                return "SELECT ";
            }
        }

        public static string Update
        {
            get
            {
                return "UPDATE ";
            }
        }

        public static string Insert
        {
            get
            {
                return "INSERT ";
            }
        }

        public static string From
        {
            get
            {
                // Has a space on both sides so it fits between a column list and a table name:
                // Select + "*" + From + "tblDts" gives "SELECT * FROM tblDts".
                return " FROM ";
            }
        }


    }
}

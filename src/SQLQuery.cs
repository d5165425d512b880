/*
 * Builds SQL text in steps. SelectAll or Select sets the SELECT ... FROM part and clears
 * conditions, each Add*Condition call appends to one WHERE clause joined by AND, and ToString
 * joins the two parts. A select call must come first, since it resets any conditions added before
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace VNDBUtils
{
    public class SQLQuery
    {
        private string _where;
        private string _sqlSelect;

        public void SelectAll(string table)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(SQLClause.Select + " * ");
            sql.Append(SQLClause.From + table);

            _sqlSelect = sql.ToString();
            _where = null;
        }

        public void Select(Dictionary<string, string> fields, string mainDataTable)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append(SQLClause.Select);
            // Only keys become column names, and the last key gets no trailing comma, so keys "a"
            // and "b" give "a, b". Last() throws on an empty dictionary.
            KeyValuePair<string, string> last = fields.Last();

            foreach (var item in fields)
            {
                if (last.Key == item.Key)
                {
                    sql.Append(item.Key);
                    continue;
                }

                sql.Append(item.Key + ", ");
            }

            sql.Append(SQLClause.From + mainDataTable);

            _sqlSelect = sql.ToString();
            _where = null;
        }

        private void AddOneParamCondition(string whereOperator, string field, string value)
        {
            CheckIsFirstCondition();
            _where += field + whereOperator + value;

        }

        public void AddINCondition(string field, List<string> values)
        {
            CheckIsFirstCondition();

            _where += field + " IN ( ";

            int iIndex = 0;
            foreach (var value in values)
            {
                // Post-increment compares the old index, so only the final value skips the comma:
                // values "x" and "y" give "f IN ( x,y)". Values are written as given, so string
                // values need their quotes from the caller.
                if (iIndex++ == values.Count - 1)
                { _where += value; }
                else
                {_where += value + ","; }
                    
            }

            _where += ")";

        }

        public void AddLikeCondition(string field, string value)
        {
            CheckIsFirstCondition();
            _where += field + " Like '%" + (value ?? string.Empty).Replace("'", "''") + "%'";
        }

        public void AddEqualCondition(string field, string value)
        {
            CheckIsFirstCondition();
            // A null value becomes an empty literal, and single quotes are doubled so the value
            // stays inside one literal.
            _where += field + " = '" + (value ?? string.Empty).Replace("'", "''") + "'";
        }

        private void CheckIsFirstCondition()
        {
            // The first condition opens " WHERE ", and each later one is joined with " AND ".
            if (!string.IsNullOrEmpty(_where))
            { _where += " AND "; }
            else
            { _where = " WHERE "; }
        }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(_where))
            { return _sqlSelect; }
            else
            { return _sqlSelect + _where; }
        }

    }
}

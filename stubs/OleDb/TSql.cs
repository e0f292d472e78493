// Part of the SQL Server stand-in: rewrites the T-SQL forms that MariaDB (in MSSQL mode) does not
// accept into MariaDB's own, outside quoted literals, before the command is sent.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    internal static class TSql
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        public static string ToMariaDb(string sql)
        {
            // Literals are set aside as \u0001n\u0001 so that no rule touches their text.
            List<string> literals = new List<string>();
            string s = Regex.Replace(sql, "'(?:[^']|'')*'", m => { literals.Add(m.Value); return "\u0001" + (literals.Count - 1) + "\u0001"; });

            s = Regex.Replace(s, @"^\s*exec\s+([\w.]+)\s*(.*?)\s*;?\s*$", "CALL $1($2)", Options);
            s = Regex.Replace(s, @"\bDELETE\s+(?!FROM\b)([\w.\[\]]+)", "DELETE FROM $1", Options);
            s = Regex.Replace(s, @"\bisnull\s*\(", "IFNULL(", Options);
            s = Regex.Replace(s, @"\bas\s+varchar\s*\)", "as char)", Options);
            s = Regex.Replace(s, "(\u0001\\d+\u0001)\\s*\\+", "$1 ||");
            s = Regex.Replace(s, "\\+(\\s*\u0001\\d+\u0001)", "||$1");
            s = Regex.Replace(s, @"\bconvert\s*\(\s*varchar\s*\(\s*\d+\s*\)\s*,\s*([\w.\[\]]+)\s*,\s*121\s*\)",
                              "LEFT(DATE_FORMAT($1,'%Y-%m-%d %H:%i:%s.%f'),23)", Options);
            s = Pivot(s);

            return Regex.Replace(s, "\u0001(\\d+)\u0001", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        // SELECT a, [v] as X, ... FROM (...) AS R PIVOT (agg(R.col) FOR R.key IN ([v], ...)) AS P rest
        // becomes SELECT a, agg(CASE WHEN R.key=v THEN R.col END) as X, ... FROM (...) AS R GROUP BY a rest
        private static string Pivot(string s)
        {
            Match m = Regex.Match(s, @"^\s*SELECT\s+(.*?)(\s+FROM\s*\(.*\)\s*AS\s+\w+\s*)PIVOT\s*\(\s*(\w+)\s*\(\s*([\w.]+)\s*\)\s*FOR\s+([\w.]+)\s+IN\s*\(([^)]*)\)\s*\)\s*AS\s+\w+(.*)$", Options);
            if (!m.Success) return s;
            string[] values = m.Groups[6].Value.Split(',').Select(v => v.Trim().Trim('[', ']')).ToArray();
            List<string> columns = new List<string>(), groupBy = new List<string>();
            foreach (string item in m.Groups[1].Value.Split(','))
            {
                Match pivoted = Regex.Match(item, @"^\s*\[(\w+)\]\s+as\s+(.+)$", Options);
                if (pivoted.Success && values.Contains(pivoted.Groups[1].Value))
                    columns.Add(m.Groups[3].Value + "(CASE WHEN " + m.Groups[5].Value + "=" + pivoted.Groups[1].Value +
                                " THEN " + m.Groups[4].Value + " END) as " + pivoted.Groups[2].Value.Trim());
                else
                {
                    columns.Add(item.Trim());
                    groupBy.Add(Regex.Split(item, @"\s+as\s+", Options)[0].Trim());
                }
            }
            return "SELECT " + string.Join(", ", columns) + m.Groups[2].Value + " GROUP BY " + string.Join(", ", groupBy) + " " + m.Groups[7].Value;
        }
    }
}

/*
 * Looks up an account key in the master_db table by email, and holds a static string table that
 * the static constructor fills once. The instance fields are plain data holders.
 */
using System;
using System.Linq;

namespace DatabaseAccess
{
    class LookupHelper
    {
        public static string[] queryTexts;
        public string Label;
        public string Value;
        public double Amount;
        public double Ratio;
        public int Index;
        public double Factor;

        public LookupHelper(string s)
        {
            Value = s;
        }

        public LookupHelper()
        {
        }

        public static string QueryFirstValue(string s)
        {
            Database.DatabaseClient chj = new Database.DatabaseClient();
            // Doubles backslashes and single quotes so the value stays inside the E'...'
            // escape-string literal; a null email concatenates as an empty literal.
            string escapedValue = s == null ? null : s.Replace("\\", "\\\\").Replace("'", "''");
            string myString = "select m_id from master_db where email = E'" + escapedValue + "';";
            Npgsql.NpgsqlDataReader rData = chj.ExecuteReader(myString);
            string key = null;
            // Only the first row counts, and null is returned when no row matches.
            if (rData.Read())
            {
                key = rData["m_id"].ToString();
            }
            rData.Close();
            chj.CloseConnection();
            return key;
        }

        static LookupHelper()
        {
            queryTexts = new string[] { "uYHfeL9Qb6tiCwdiAq", "site-c.example", "m5SlF3WBy95RQO8S84", "ALUl9GWrKuGfmE2qmq", "site-a.example", "site-b.example", "XoTxFuRqoYNB3GfkPT", "Zd9x2U6pt8qhsdx5YY", "DV1l5H8KlZ0THbf2Ik", "z2HlVGOBbaSI7QpiRv", "Rl4lywI59RZcek6U4g", "af6iipgDZDJ6gWaPwA", "lZyiCXMWCZEgNvP0iO" };
        }
    }
}

/*
 * Data-access classes that build SQL text against one configured database and map rows onto simple
 * model objects. Each subclass sets Table in its constructor, and Sels and Update combine it with
 * caller-supplied WHERE, ORDER BY and SET fragments. Every statement passes through Cmd, which
 * creates a provider-neutral command on a fresh, unopened connection. Exec opens and disposes that
 * connection on each call, while Sels leaves connection handling to the data adapter.
 */
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using ZoomLa.Model;

namespace ZoomLa.BLL
{
    public class B_Base
    {
        /// <summary>
        /// Read once, when the type is first used; the "Main" entry supplies both the provider name
        /// and the connection string for every subclass.
        /// </summary>
        static ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings["Main"];
        static DbProviderFactory fac = DbProviderFactories.GetFactory(cs.ProviderName);
        /// <summary>
        /// Set by each subclass constructor and inserted as-is into the SQL text by Sels and
        /// Update.
        /// </summary>
        protected string Table;
        /// <summary>
        /// Copies only the name and value from each SqlParameter into the provider's own parameter
        /// type, and leaves the new connection closed for the caller to open.
        /// </summary>
        DbCommand Cmd(string sql, SqlParameter[] sp)
        {
            DbCommand cmd = fac.CreateCommand();
            cmd.Connection = fac.CreateConnection();
            cmd.Connection.ConnectionString = cs.ConnectionString;
            cmd.CommandText = sql;
            foreach (SqlParameter p in sp)
            {
                DbParameter dp = cmd.CreateParameter();
                dp.ParameterName = p.ParameterName;
                dp.Value = p.Value;
                cmd.Parameters.Add(dp);
            }
            return cmd;
        }
        protected bool Exec(string sql, params SqlParameter[] sp)
        {
            DbCommand cmd = Cmd(sql, sp);
            using (cmd.Connection)
            {
                cmd.Connection.Open();
                // Returns true only when at least one row was affected.
                return cmd.ExecuteNonQuery() > 0;
            }
        }
        public DataTable Sels(string where, string order, int top, params SqlParameter[] sp)
        {
            DbDataAdapter da = fac.CreateDataAdapter();
            da.SelectCommand = Cmd("SELECT * FROM " + Table + " WHERE " + where + (order == "" ? "" : " ORDER BY " + order), sp);
            DataTable dt = new DataTable();
            // A top of 0 puts no row limit on Fill, and the adapter opens and closes the closed
            // connection itself.
            da.Fill(0, top, dt);
            return dt;
        }
        public DataTable Sel(string where, string order) { return Sels(where, order, 0); }
        public bool Update(string set, string where, params SqlParameter[] sp) { return Exec("UPDATE " + Table + " SET " + set + " WHERE " + where, sp); }
    }
    public class B_Comment : B_Base
    {
        public B_Comment() { Table = "Comment"; }
        public bool Delete(int id) { return Exec("DELETE FROM Comment WHERE CommentID=@ID", new SqlParameter("ID", id)); }
        public M_Comment SelReturnModel(int id)
        {
            M_Comment m = new M_Comment();
            // With no matching row, Contents stays null; with several rows, the last one wins.
            foreach (DataRow dr in Sels("CommentID=@ID", "", 0, new SqlParameter("ID", id)).Rows)
                m.Contents = dr["Contents"].ToString();
            return m;
        }
    }
    public class B_User : B_Base
    {
        public B_User() { Table = "Users"; }
        public DataTable SelectUserByIds(string ids)
        {
            DataTable dt = new DataTable();
            // Runs one query per comma-separated id, passing each id as a string, and merges each
            // result into one table.
            foreach (string id in ids.Split(','))
                dt.Merge(Sels("UserID=@ID", "", 0, new SqlParameter("ID", id)));
            return dt;
        }
    }
    public class B_MisInfo : B_Base
    {
        public B_MisInfo() { Table = "MisInfo"; }
        public M_MisInfo SelReturnModel(int id)
        {
            M_MisInfo m = new M_MisInfo();
            // ID keeps the requested value even when no row matches.
            m.ID = id;
            foreach (DataRow dr in Sels("ID=@ID", "", 0, new SqlParameter("ID", id)).Rows)
                m.IsWarn = dr["IsWarn"].ToString();
            return m;
        }
        public bool UpdateByModel(M_MisInfo m)
        {
            return Update("IsWarn=@IsWarn", "ID=@ID", new SqlParameter("IsWarn", m.IsWarn), new SqlParameter("ID", m.ID));
        }
    }
}

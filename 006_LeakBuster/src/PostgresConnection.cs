/*
 * Wraps one NpgsqlConnection whose connection string is built from LBSettings.CurrentDB, and
 * offers DataSet, non-query and reader access over it. Static members are shared across instances.
 * LastCommand holds the most recent reader command so that KillStuckCommand can cancel it, and
 * ShouldCancel is a flag that callers read and reset. f_OlDbReader leaves the connection open, so
 * the caller closes the reader and then calls Close.
 */
using System;

using LeakBuster.BL;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using Npgsql;
using System.Runtime.CompilerServices;

public class PostgresConnection
{
    public NpgsqlConnection Connection;
    /// <summary>
    /// Static flag shared by all instances. Opponent.GetAllOpponents checks it between opponents
    /// and sets it back to false.
    /// </summary>
    public static bool ShouldCancel;
    internal static NpgsqlCommand LastCommand;
    public static NpgsqlCommand cmd;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PostgresConnection()
    {
        AuxIni();

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void AuxIni()
    {
        String ConnectionString;


        // Every occurrence of "HoldemManager" in the configured name gains the suffix, so
        // "HoldemManager" becomes "HoldemManager_2".
        string database = LBSettings.CurrentDB.Database.Replace("HoldemManager", "HoldemManager_2");

        // Timeouts here are in seconds. Each method below sets CommandTimeout to 0 on its own
        // command, meaning no limit, which overrides the 20 given here.
        ConnectionString = "Server=" + LBSettings.CurrentDB.HostName +
                                  ";Port=" + LBSettings.CurrentDB.Port +
                                  ";User Id=" + LBSettings.CurrentDB.UserId +
                                  ";Password=" + LBSettings.CurrentDB.Pass +
                                  ";Database=" + database +
                                  ";CommandTimeout=20" +
                                  ";Timeout=15" +
                                  ";ConnectionIdleLifetime=25" +
                                  ";ConnectionLifeTime=35" +
                                  ";Keepalive=90" +
                                  ";Persist Security Info = true";
        Connection = new NpgsqlConnection(ConnectionString);
    }

    /// <summary>
    /// Closes in finally so the connection is released even when Open or Fill fails. Errors are
    /// only logged, so the caller may get an empty or partly filled DataSet.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public DataSet GetData(string query)
    {
        DataSet ds = new DataSet();
        try
        {
            Connection.Open();
            NpgsqlDataAdapter da = new NpgsqlDataAdapter(query, Connection);
            da.Fill(ds);
        }
        catch (Exception e)
        {
            Logger.Log("GetData OLE-DB : " + e);
        }
        finally
        {
            Connection.Close();
        }
        return ds;
    }

    /// <summary>
    /// Only Npgsql errors are caught, and they close the connection. On success the connection is
    /// closed and also disposed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ExecNonQuery(string query)
    {
        try
        {
            Connection.Open();
            DbCommand dbc = Connection.CreateCommand();
            dbc.CommandText = query;
            dbc.CommandType = CommandType.Text;
            dbc.CommandTimeout = 0;
            dbc.ExecuteNonQuery();
            Connection.Close();
            Connection.Dispose();
        }
        catch (NpgsqlException)
        {
            if (Connection.State != ConnectionState.Closed)
                Connection.Close();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Close()
    {
        Connection.Close();
    }

    /// <summary>
    /// Depends on LastCommand having been set by f_OlDbReader. The pool is cleared before and after
    /// Cancel so pooled physical connections tied to the stuck command are not handed out again. A
    /// failure in the process lookup is logged and ignored.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void KillStuckCommand()
    {

        NpgsqlConnection.ClearPool(LastCommand.Connection);
        LastCommand.Cancel();
        NpgsqlConnection.ClearPool(LastCommand.Connection);
        LastCommand.Connection.Dispose();
        LastCommand.Connection = new NpgsqlConnection();

        try
        {
            Process.GetProcessById(LastCommand.Connection.ProcessID).Close();
        }
        catch (Exception e)
        {
            Logger.Log("cmdToInterrupt.Connection.ProcessID device 113 : " + e);
        }
    }

    /// <summary>
    /// Makes up to three attempts. Only an error whose text contains "the connection was not
    /// closed" is retried. Attempt 0 retries Open and clears the pool, attempt 1 rebuilds the
    /// connection through AuxIni, and on attempt 2 such an error is rethrown like any other.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public NpgsqlDataReader f_OlDbReader(string query)
    {

        NpgsqlDataReader dr = null;
        for (int i = 0; i < 3; i++)
        {
            try
            {
                // Reuses an already open connection instead of opening it again, which would fail.
                if (Connection.State != ConnectionState.Open)
                {
                    Connection.Open();
                }

                cmd = new NpgsqlCommand(query, Connection);
                cmd.CommandTimeout = 0;

                // Kept in static fields so KillStuckCommand can reach the running command.
                LastCommand = cmd;
                dr = cmd.ExecuteReader();
                return dr;
            }
            catch (Exception e)
            {
                if (e.ToString().ToLower().Contains("the connection was not closed") && i != 2)
                {
                    Logger.Log("this device doesn't recognize the given command");
                    if (i == 0)
                    {
                        try
                        {
                            Logger.Log("Before Open con");
                            Connection.Open();
                        }
                        catch (Exception e2)
                        {
                            Logger.Log("Exceprion ending Opening cn : " + e2);
                        }
                        Logger.Log("fijfdsi 1");
                        NpgsqlConnection.ClearPool(Connection);
                        Logger.Log("fijfdsi 2");
                    }
                    else if (i == 1)
                    {
                        try
                        {
                            Logger.Log("Before Begin");
                            AuxIni();
                        }
                        catch (Exception e2)
                        {
                            Logger.Log("Exception in Begin : " + e2);
                        }
                    }

                }

                else
                {

                    Logger.Log("in olDbReader exception! : " + e.ToString());
                    throw e;
                }
            }

        }
        return dr;

    }
}

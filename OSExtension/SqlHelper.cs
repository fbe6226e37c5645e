/*
 * Runs MySQL commands for the rest of the program through two static entry points that share one
 * setup step. ExecuteNonQuery opens, runs and disposes its own connection and returns the
 * affected row count. ExecuteReader opens a connection and hands it over inside the returned
 * reader, so the reader's lifetime decides when the connection closes. Both go through
 * PrepareCommand, which opens the connection if needed and copies text, timeout, type and
 * parameters onto the command.
 */
using System.Data;
using MySql.Data.MySqlClient;

/// <summary>
/// Abstract with a protected constructor, so it cannot be created directly and is used only through
/// its static members.
/// </summary>
public abstract class SqlHelper
{
    protected SqlHelper() { }
    /// <summary>
    /// 执行操作
    /// </summary>
    internal static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, int timeOut, params MySqlParameter[] commandParameters)
    {
        // The connection below is disposed by the using block when the method returns or throws,
        // which closes it.
        MySqlCommand commands = new MySqlCommand();
        using (MySqlConnection connection = new MySqlConnection(connectionString))
        {
            PrepareCommand(commands, connection, null, commandType, commandText, timeOut, commandParameters);
            int num = commands.ExecuteNonQuery();
            // Clearing detaches the caller's MySqlParameter objects from this command, so the same
            // array can be passed to a later call.
            commands.Parameters.Clear();
            return num;
        }
    }
    /// <summary>
    /// 执行查询操作
    /// </summary>
    internal static MySqlDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, int timeOut, params MySqlParameter[] commandParameters)
    {
        // The connection is not in a using block here, because it must stay open for the returned
        // reader.
        MySqlCommand commands = new MySqlCommand();
        MySqlConnection connection = new MySqlConnection(connectionString);
        try
        {
            PrepareCommand(commands, connection, null, commandType, commandText, timeOut, commandParameters);
            // CloseConnection makes closing or disposing the reader close the connection, so the
            // caller owns the reader and must dispose it or the connection stays open.
            MySqlDataReader reader = commands.ExecuteReader(CommandBehavior.CloseConnection);
            // Parameters are cleared before any row is read, which leaves the reader unaffected
            // and frees the caller's parameter objects for reuse.
            commands.Parameters.Clear();
            return reader;
        }
        catch
        {
            // If opening or executing fails, no reader exists to close the connection, so it is
            // closed here before the exception is rethrown unchanged.
            connection.Close();
            throw;
        }
    }
    /// <summary>
    /// 设置要执行的命令值
    /// </summary>
    private static void PrepareCommand(MySqlCommand command, MySqlConnection connection, MySqlTransaction transaction, CommandType commandType, string commandText, int timeOut, MySqlParameter[] commandParameters)
    {
        // Opens only when not already open, so a connection passed in open is reused as is.
        if (connection.State != ConnectionState.Open)
        {
            connection.Open();
        }
        command.Connection = connection;
        command.CommandText = commandText;
        // CommandTimeout is in seconds, and 0 makes the command wait without limit.
        command.CommandTimeout = timeOut;
        // Both callers pass null, so no transaction is ever set through these paths.
        if (transaction != null)
        {
            command.Transaction = transaction;
        }
        command.CommandType = commandType;
        // A null array means a command with no parameters; otherwise they are added in array
        // order.
        if (commandParameters != null)
        {
            foreach (MySqlParameter parameter in commandParameters)
            {
                command.Parameters.Add(parameter);
            }
        }
    }
}

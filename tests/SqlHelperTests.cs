/*
 * Integration tests for SqlHelper against a live MySQL-compatible server: parameterized inserts, a
 * filtered and ordered read, and proof that disposing the reader also closes its connection. With
 * pooling off a closed connection ends its server session, so the test reads its session id
 * through the reader and then polls the process list until that session is gone.
 */
using System.Data;
using MySql.Data.MySqlClient;
using Xunit;

namespace TorroFen.Tests;

public class SqlHelperTests
{
    /// <summary>
    /// The MariaDB that .ci/run starts on this machine; TORROFEN_MYSQL points elsewhere. Pooling is
    /// off, so closing a connection ends its session on the server.
    /// </summary>
    private static readonly string ConnectionString = Environment.GetEnvironmentVariable("TORROFEN_MYSQL")
        ?? "Server=127.0.0.1;Port=3306;Database=torrofen_test;User ID=torrofen;Password=torrofen;Pooling=false";

    [Fact]
    public void WritesWithParametersReadsBackAndClosesWithTheReader()
    {
        // Creating if absent and then emptying the table makes every run start from the same two
        // rows.
        SqlHelper.ExecuteNonQuery(ConnectionString, CommandType.Text, "CREATE TABLE IF NOT EXISTS node (name VARCHAR(64) PRIMARY KEY, port INT)", 30);
        SqlHelper.ExecuteNonQuery(ConnectionString, CommandType.Text, "DELETE FROM node", 30);
        var insert = "INSERT INTO node (name, port) VALUES (@name, @port)";
        // The apostrophe in o'hare goes in as a parameter; the count of 1 shows ExecuteNonQuery
        // returns affected rows.
        Assert.Equal(1, SqlHelper.ExecuteNonQuery(ConnectionString, CommandType.Text, insert, 30, new MySqlParameter("@name", "o'hare"), new MySqlParameter("@port", 8388)));
        Assert.Equal(1, SqlHelper.ExecuteNonQuery(ConnectionString, CommandType.Text, insert, 30, new MySqlParameter("@name", "tokyo"), new MySqlParameter("@port", 443)));

        long session = 0;
        var rows = new List<(string, int)>();
        // CONNECTION_ID is read with each row, so the reader's own session is known after it is
        // disposed.
        using (var reader = SqlHelper.ExecuteReader(ConnectionString, CommandType.Text, "SELECT name, port, CONNECTION_ID() AS session FROM node WHERE port > @min ORDER BY name", 30, new MySqlParameter("@min", 100)))
        {
            while (reader.Read())
            {
                rows.Add((reader.GetString("name"), reader.GetInt32("port")));
                session = reader.GetInt64("session");
            }
        }

        // Both rows pass port > 100 and come back sorted by name, apostrophe intact.
        Assert.Equal(new[] { ("o'hare", 8388), ("tokyo", 443) }, rows);
        // The session can only be gone if disposing the reader closed the connection SqlHelper
        // opened for it.
        Assert.True(SessionGone($"ID = {session}"));
    }

    /// <summary>
    /// Waits up to five seconds for the server's process list to hold no session that matches.
    /// </summary>
    private static bool SessionGone(string where)
    {
        // Fifty tries with 100 ms sleeps make the five-second limit.
        for (var i = 0; i < 50; i++)
        {
            // The condition is pasted into the SQL text, so callers pass only built conditions
            // such as ID = n.
            using (var reader = SqlHelper.ExecuteReader(ConnectionString, CommandType.Text, $"SELECT COUNT(*) FROM information_schema.PROCESSLIST WHERE {where}", 30))
            {
                reader.Read();
                // A count of zero means the server no longer lists the session.
                if (reader.GetInt64(0) == 0)
                {
                    return true;
                }
            }
            Thread.Sleep(100);
        }
        return false;
    }
}

using System;
using System.Data;
using Utils;

namespace DBMapper.Service
{
    /// <summary>
    /// Runs a method in a database transaction on a connection of its own.
    /// </summary>
    public static class Transactor
    {
        /// <summary>
        /// Gives the connection to run on; the program sets it.
        /// </summary>
        public static GetConnectionMethod GetConnection;

        /// <summary>
        /// The transaction in progress, for the commands that the method runs.
        /// </summary>
        public static IDbTransaction Transaction { get; private set; }

        /// <summary>
        /// Commits what the method did, or rolls it back and throws the method's exception on.
        /// </summary>
        public static void Run(Action method, IsolationLevel? level = null)
        {
            IDbConnection connection = GetConnection();
            try
            {
                connection.Open();
                Transaction = level.HasValue ? connection.BeginTransaction(level.Value) : connection.BeginTransaction();
                method();
                Transaction.Commit();
            }
            catch
            {
                if (Transaction != null)
                    Transaction.Rollback();
                throw;
            }
            finally
            {
                Transaction = null;
                connection.Close();
            }
        }
    }
}

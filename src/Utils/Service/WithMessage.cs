using System;
using DBMapper;
using DBMapper.Service;
using System.Windows.Forms;

namespace Utils.Service
{
    public static class WithMessage
    {
        public delegate void Process();
        /// <summary>
        /// Run method with infrastructure around:
        /// Show exception message <c>false</c> on error or
        /// return <c>true</c> in the case of success
        /// </summary>
        /// <param name="func">method with no parameters, void</param>
        public static bool Run(Process func)
        {
            string error = string.Empty;
            bool success = true;
            try
            {
                // Any exception is caught and only its Message shown. The method returns false and
                // never rethrows.
                func();
            }
            catch (Exception ex)
            {
                error = ex.Message;
                success = false;
            }

            if (!success)
                MessageBox.Show(error);
            return success;
        }
        /// <summary>
        /// Run method in transaction with show message and guarantee of the connection closing
        /// If error occured show it and no changes; <c>false</c> returned
        /// On success <c>true</c> returned and changes saved
        /// </summary>
        /// <param name="func">method with no parameters, void</param>
        /// <param name="level">Isolation level, optional</param>
        public static bool InTransaction(Process func, System.Data.IsolationLevel? level = null)
        {
            // Transactor.Run sits inside Run, so a transaction error also ends as a message and a
            // false result. A null level is passed on as is.
            return Run(() => Transactor.Run(() => func(), level));
        }
    }
}

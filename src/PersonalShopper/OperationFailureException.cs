/*
 * Carries a failure message together with the Results code passed to the constructor, stored as
 * its raw unsigned value and readable through Result.
 */
using System;

namespace Symbol.Cradle.PersonalShopper
{
    /// <summary>
    /// This exception is thrown when a Personal Shopper operation fails.
    /// </summary>
    public class OperationFailureException : System.ApplicationException
    {
        #region private members
        private UInt32 pResult;
        #endregion

        #region public methods
        public UInt32 Result
        {
            get { return this.pResult; }
        }
        #endregion

        #region internal methods
        internal OperationFailureException(String message, Results resultCode) : base(message) {
            this.pResult = (UInt32)resultCode;
        }
        #endregion
    }
}

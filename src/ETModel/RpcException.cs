/*
 * Exception that carries an integer error code, exposed through Error, with both the code and the
 * message put into the exception text.
 */
using System;

using ETModel;

namespace ETModel
{
    public class RpcException: Exception
    {
        private readonly int error;

        public int Error
        {
            get
            {
                return this.error;
            }
        }

        public RpcException(int error, string message) : base($"Error: {error} Message: {message}")
        {
            this.error = error;
        }
    }
}

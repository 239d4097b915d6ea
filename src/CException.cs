/*
 * Application exception type that is built from a message string alone.
 */
using System;

namespace Telnorel
{
    public class CException : ApplicationException
    {
        public CException(string message) : base(message)
        {
        }
    }
}

/*
 * Exception whose message is always Errors.badTag; only code in this assembly can construct it.
 */
using System;

namespace ExPrD
{
    class BadTagException : Exception
    {
        internal BadTagException()
            : base(Errors.badTag)
        { }
    }
}

/*
 * Outcomes of a command step: end, continue to the next step, failure, or exception.
 */
using System;

namespace Connection.Protocols
{
    public enum CommandResult
    {
        End,
        Next,
        Fail,
        Exception
    }
}

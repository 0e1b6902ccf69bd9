/*
 * Declares a single hook through which code passes an exception for reporting.
 */
using System;

namespace BravoTix.Client
{
    public interface IExceptionReporter
    {
        void Report(Exception ex);
    }
}

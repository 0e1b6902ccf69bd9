/*
 * Implements IExceptionReporter by passing each reported exception unchanged to the insight
 * service's ReportError, using the service supplied through the constructor.
 */
using SolsaNo.Services.Interfaces;
using System;
using BravoTix.Client;

namespace SolsaNo.Helpers
{
    class ExceptionReporter : IExceptionReporter
    {
        private readonly IInsightService insight;

        public ExceptionReporter(IInsightService insight)
        {
            this.insight = insight;
        }

        public void Report(Exception ex)
        {
            insight.ReportError(ex);
        }
    }
}

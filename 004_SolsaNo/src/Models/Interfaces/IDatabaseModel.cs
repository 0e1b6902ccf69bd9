/*
 * Settable Guid Id that the generic DAL constraint and GetAsync rely on.
 */
using System;

namespace SolsaNo.Models.Interfaces
{
    public interface IDatabaseModel
    {
        Guid Id { get; set; }
    }
}

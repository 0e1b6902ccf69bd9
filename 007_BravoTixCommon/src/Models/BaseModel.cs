/*
 * Common base for models: a Guid identity plus ObservableObject change notification.
 */
using System;
using Newtonsoft.Json;

namespace BravoTix.Common.Models
{
    public abstract class BaseModel : ObservableObject
    {
        public Guid Id { get; set; }
    }
}
